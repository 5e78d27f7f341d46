{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
{{~ include 'Include/Macros.tpl' ~}}
using System.Data;

namespace {{ Setting.RootNamespace }}.{{ Setting.DALNamespace }}
{
	/// <summary>
	/// Reads {{ View.FullName | html.escape }} through its stored procedure.
	/// </summary>
	public class {{ View.CodeName }}{{ Setting.DALClassNameSuffix }} : DataAccessBase
	{
		{{~ if View.GenerateSelectAllSP ~}}
		public DataTable SelectAll()
		{
			return SqlHelper.ExecuteDataTable(ConnectionString, "{{ sp_name Setting View Setting.SelectAllSPName }}");
		}
		{{~ end ~}}
	}
}
