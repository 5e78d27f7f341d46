{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
{{~ include 'Include/Macros.tpl' ~}}
Imports System.Data

Namespace {{ Setting.RootNamespace }}.{{ Setting.DALNamespace }}

	''' <summary>
	''' Reads {{ View.FullName | html.escape }} through its stored procedure.
	''' </summary>
	Public Class {{ View.CodeName }}{{ Setting.DALClassNameSuffix }}
		Inherits DataAccessBase
		{{~ if View.GenerateSelectAllSP ~}}

		Public Function SelectAll() As DataTable
			Return SqlHelper.ExecuteDataTable(ConnectionString, "{{ sp_name Setting View Setting.SelectAllSPName }}")
		End Function
		{{~ end ~}}

	End Class

End Namespace
