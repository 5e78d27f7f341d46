{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
{{~ dao = View.CodeName + Setting.DALClassNameSuffix ~}}
using System.Data;
using {{ Setting.RootNamespace }}.{{ Setting.DALNamespace }};

namespace {{ Setting.RootNamespace }}.{{ Setting.BLLNamespace }}
{
	/// <summary>
	/// The business logic of {{ View.FullName | html.escape }}.
	/// </summary>
	public class {{ View.CodeName }}{{ Setting.BLLClassNameSuffix }} : BusinessBase
	{
		private readonly {{ dao }} {{ Setting.DALFieldName }} = new {{ dao }}();
		{{~ if View.GenerateSelectAllSP ~}}

		public DataTable SelectAll()
		{
			return {{ Setting.DALFieldName }}.SelectAll();
		}
		{{~ end ~}}
	}
}
