{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
{{~ include 'Include/Macros.tpl' ~}}
{{~ entity = Table.CodeName + Setting.BELClassNameSuffix ~}}
{{~ dao = Table.CodeName + Setting.DALClassNameSuffix ~}}
{{~ v = Setting.BELVariableName ~}}
Imports System.Collections.Generic
Imports {{ Setting.RootNamespace }}.{{ Setting.BELNamespace }}
Imports {{ Setting.RootNamespace }}.{{ Setting.DALNamespace }}

Namespace {{ Setting.RootNamespace }}.{{ Setting.BLLNamespace }}

	''' <summary>
	''' The business logic of {{ Table.FullName | html.escape }}.
	''' </summary>
	Public Class {{ Table.CodeName }}{{ Setting.BLLClassNameSuffix }}
		Inherits BusinessBase

		Private ReadOnly {{ Setting.DALFieldName }} As New {{ dao }}()
		{{~ if Table.GenerateSelectAllSP ~}}

		Public Function SelectAll() As List(Of {{ entity }})
			Return {{ Setting.DALFieldName }}.SelectAll()
		End Function
		{{~ end ~}}
		{{~ if Table.GenerateSelectBySP && Table.PrimaryKeysCount > 0 ~}}

		Public Function SelectByPKs({{ for c in Table.PrimaryKeyColumns }}{{ if !for.first }}, {{ end }}[{{ c.MethodParamName }}] As {{ vb_type c }}{{ end }}) As {{ entity }}
			Return {{ Setting.DALFieldName }}.SelectByPKs({{ for c in Table.PrimaryKeyColumns }}{{ if !for.first }}, {{ end }}[{{ c.MethodParamName }}]{{ end }})
		End Function
		{{~ end ~}}
		{{~ if Table.GenerateSelectBySP ~}}
		{{~ for f in Table.ForeignKeys ~}}
		{{~ if !f.IsExcluded ~}}

		Public Function {{ Setting.SelectBySPName }}{{ f.CodeName }}([{{ f.MethodParamName }}] As {{ vb_type f }}) As List(Of {{ entity }})
			Return {{ Setting.DALFieldName }}.{{ Setting.SelectBySPName }}{{ f.CodeName }}([{{ f.MethodParamName }}])
		End Function
		{{~ end ~}}
		{{~ end ~}}
		{{~ end ~}}
		{{~ for op in [Table.GenerateInsertSP ? "Insert" : "", Table.GenerateUpdateSP && Table.PrimaryKeysCount > 0 && (Table.UpdatableColumns | array.size) > 0 ? "Update" : "", Table.GenerateDeleteSP && Table.PrimaryKeysCount > 0 ? "Delete" : ""] ~}}
		{{~ if op != "" ~}}

		Public Sub {{ op }}([{{ v }}] As {{ entity }})
			CheckEntity([{{ v }}])
			{{ Setting.DALFieldName }}.{{ op }}([{{ v }}])
		End Sub
		{{~ end ~}}
		{{~ end ~}}

	End Class

End Namespace
