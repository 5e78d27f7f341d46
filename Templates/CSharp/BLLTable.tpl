{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
{{~ include 'Include/Macros.tpl' ~}}
{{~ entity = Table.CodeName + Setting.BELClassNameSuffix ~}}
{{~ dao = Table.CodeName + Setting.DALClassNameSuffix ~}}
{{~ v = Setting.BELVariableName ~}}
using System.Collections.Generic;
using {{ Setting.RootNamespace }}.{{ Setting.BELNamespace }};
using {{ Setting.RootNamespace }}.{{ Setting.DALNamespace }};

namespace {{ Setting.RootNamespace }}.{{ Setting.BLLNamespace }}
{
	/// <summary>
	/// The business logic of {{ Table.FullName | html.escape }}.
	/// </summary>
	public class {{ Table.CodeName }}{{ Setting.BLLClassNameSuffix }} : BusinessBase
	{
		private readonly {{ dao }} {{ Setting.DALFieldName }} = new {{ dao }}();
		{{~ if Table.GenerateSelectAllSP ~}}

		public List<{{ entity }}> SelectAll()
		{
			return {{ Setting.DALFieldName }}.SelectAll();
		}
		{{~ end ~}}
		{{~ if Table.GenerateSelectBySP && Table.PrimaryKeysCount > 0 ~}}

		public {{ entity }} SelectByPKs({{ for c in Table.PrimaryKeyColumns }}{{ if !for.first }}, {{ end }}{{ cs_type c }} @{{ c.MethodParamName }}{{ end }})
		{
			return {{ Setting.DALFieldName }}.SelectByPKs({{ for c in Table.PrimaryKeyColumns }}{{ if !for.first }}, {{ end }}@{{ c.MethodParamName }}{{ end }});
		}
		{{~ end ~}}
		{{~ if Table.GenerateSelectBySP ~}}
		{{~ for f in Table.ForeignKeys ~}}
		{{~ if !f.IsExcluded ~}}

		public List<{{ entity }}> {{ Setting.SelectBySPName }}{{ f.CodeName }}({{ cs_type f }} @{{ f.MethodParamName }})
		{
			return {{ Setting.DALFieldName }}.{{ Setting.SelectBySPName }}{{ f.CodeName }}(@{{ f.MethodParamName }});
		}
		{{~ end ~}}
		{{~ end ~}}
		{{~ end ~}}
		{{~ for op in [Table.GenerateInsertSP ? "Insert" : "", Table.GenerateUpdateSP && Table.PrimaryKeysCount > 0 && (Table.UpdatableColumns | array.size) > 0 ? "Update" : "", Table.GenerateDeleteSP && Table.PrimaryKeysCount > 0 ? "Delete" : ""] ~}}
		{{~ if op != "" ~}}

		public void {{ op }}({{ entity }} @{{ v }})
		{
			CheckEntity(@{{ v }});
			{{ Setting.DALFieldName }}.{{ op }}(@{{ v }});
		}
		{{~ end ~}}
		{{~ end ~}}
	}
}
