{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
{{~ include 'Include/Macros.tpl' ~}}
{{~ entity = Table.CodeName + Setting.BELClassNameSuffix ~}}
{{~ v = Setting.BELVariableName ~}}
using System;
using System.Collections.Generic;
using System.Data;
using {{ Setting.RootNamespace }}.{{ Setting.BELNamespace }};

namespace {{ Setting.RootNamespace }}.{{ Setting.DALNamespace }}
{
	/// <summary>
	/// Reads and writes {{ Table.FullName | html.escape }} through its stored procedures.
	/// </summary>
	public class {{ Table.CodeName }}{{ Setting.DALClassNameSuffix }} : DataAccessBase
	{
		private static {{ entity }} Read(DataRow row)
		{
			{{ entity }} @{{ v }} = new {{ entity }}();
			{{~ for c in Table.AvailableColumns ~}}
			@{{ v }}.{{ c.PropertyName }} = row.IsNull("{{ c.Name }}") ? default({{ cs_type c }}) : ({{ cs_type c }})row["{{ c.Name }}"];
			{{~ end ~}}
			return @{{ v }};
		}

		private static List<{{ entity }}> ReadAll(DataTable table)
		{
			List<{{ entity }}> list = new List<{{ entity }}>();
			foreach (DataRow row in table.Rows)
				list.Add(Read(row));
			return list;
		}
		{{~ if Table.GenerateSelectAllSP ~}}

		public List<{{ entity }}> SelectAll()
		{
			return ReadAll(SqlHelper.ExecuteDataTable(ConnectionString, "{{ sp_name Setting Table Setting.SelectAllSPName }}"));
		}
		{{~ end ~}}
		{{~ if Table.GenerateSelectBySP && Table.PrimaryKeysCount > 0 ~}}

		public {{ entity }} SelectByPKs({{ for c in Table.PrimaryKeyColumns }}{{ if !for.first }}, {{ end }}{{ cs_type c }} @{{ c.MethodParamName }}{{ end }})
		{
			List<{{ entity }}> list = ReadAll(SqlHelper.ExecuteDataTable(ConnectionString, "{{ sp_name Setting Table Setting.SelectByPKsSPName }}"{{ for c in Table.PrimaryKeyColumns }}, SqlHelper.Parameter("{{ c.SqlParamName }}", @{{ c.MethodParamName }}){{ end }}));
			return list.Count == 0 ? null : list[0];
		}
		{{~ end ~}}
		{{~ if Table.GenerateSelectBySP ~}}
		{{~ for f in Table.ForeignKeys ~}}
		{{~ if !f.IsExcluded ~}}

		public List<{{ entity }}> {{ Setting.SelectBySPName }}{{ f.CodeName }}({{ cs_type f }} @{{ f.MethodParamName }})
		{
			return ReadAll(SqlHelper.ExecuteDataTable(ConnectionString, "{{ sp_name Setting Table (Setting.SelectBySPName + f.CodeName) }}", SqlHelper.Parameter("{{ f.SqlParamName }}", @{{ f.MethodParamName }})));
		}
		{{~ end ~}}
		{{~ end ~}}
		{{~ end ~}}
		{{~ if Table.GenerateInsertSP ~}}

		public void Insert({{ entity }} @{{ v }})
		{
			{{ if Table.HasIdentityColumn && !Table.IdentityColumn.IsExcluded }}object identity = {{ end }}SqlHelper.ExecuteScalar(ConnectionString, "{{ sp_name Setting Table Setting.InsertSPName }}"{{ for c in Table.WritableColumns }},
				SqlHelper.Parameter("{{ c.SqlParamName }}", @{{ v }}.{{ c.PropertyName }}){{ end }});
			{{~ if Table.HasIdentityColumn && !Table.IdentityColumn.IsExcluded ~}}
			@{{ v }}.{{ Table.IdentityColumn.PropertyName }} = ({{ Table.IdentityColumn.CSharpTypeName }})Convert.ChangeType(identity, typeof({{ Table.IdentityColumn.CSharpTypeName }}));
			{{~ end ~}}
		}
		{{~ end ~}}
		{{~ if Table.GenerateUpdateSP && Table.PrimaryKeysCount > 0 && (Table.UpdatableColumns | array.size) > 0 ~}}

		public void Update({{ entity }} @{{ v }})
		{
			SqlHelper.ExecuteNonQuery(ConnectionString, "{{ sp_name Setting Table Setting.UpdateSPName }}"{{ for c in Table.UpdateParamColumns }},
				SqlHelper.Parameter("{{ c.SqlParamName }}", @{{ v }}.{{ c.PropertyName }}){{ end }});
		}
		{{~ end ~}}
		{{~ if Table.GenerateDeleteSP && Table.PrimaryKeysCount > 0 ~}}

		public void Delete({{ entity }} @{{ v }})
		{
			SqlHelper.ExecuteNonQuery(ConnectionString, "{{ sp_name Setting Table Setting.DeleteSPName }}"{{ for c in Table.PrimaryKeyColumns }},
				SqlHelper.Parameter("{{ c.SqlParamName }}", @{{ v }}.{{ c.PropertyName }}){{ end }});
		}
		{{~ end ~}}
	}
}
