{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
{{~ dao = View.CodeName + Setting.DALClassNameSuffix ~}}
Imports System.Data
Imports {{ Setting.RootNamespace }}.{{ Setting.DALNamespace }}

Namespace {{ Setting.RootNamespace }}.{{ Setting.BLLNamespace }}

	''' <summary>
	''' The business logic of {{ View.FullName | html.escape }}.
	''' </summary>
	Public Class {{ View.CodeName }}{{ Setting.BLLClassNameSuffix }}
		Inherits BusinessBase

		Private ReadOnly {{ Setting.DALFieldName }} As New {{ dao }}()
		{{~ if View.GenerateSelectAllSP ~}}

		Public Function SelectAll() As DataTable
			Return {{ Setting.DALFieldName }}.SelectAll()
		End Function
		{{~ end ~}}

	End Class

End Namespace
