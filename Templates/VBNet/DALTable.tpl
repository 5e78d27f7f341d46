{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
{{~ include 'Include/Macros.tpl' ~}}
{{~ entity = Table.CodeName + Setting.BELClassNameSuffix ~}}
{{~ v = Setting.BELVariableName ~}}
{{~ identity = Table.HasIdentityColumn && !Table.IdentityColumn.IsExcluded ~}}
Imports System
Imports System.Collections.Generic
Imports System.Data
Imports {{ Setting.RootNamespace }}.{{ Setting.BELNamespace }}

Namespace {{ Setting.RootNamespace }}.{{ Setting.DALNamespace }}

	''' <summary>
	''' Reads and writes {{ Table.FullName | html.escape }} through its stored procedures.
	''' </summary>
	Public Class {{ Table.CodeName }}{{ Setting.DALClassNameSuffix }}
		Inherits DataAccessBase

		Private Shared Function Read(row As DataRow) As {{ entity }}
			Dim [{{ v }}] As New {{ entity }}()
			{{~ for c in Table.AvailableColumns ~}}
			[{{ v }}].{{ c.PropertyName }} = If(row.IsNull("{{ c.Name }}"), Nothing, CType(row("{{ c.Name }}"), {{ vb_type c }}))
			{{~ end ~}}
			Return [{{ v }}]
		End Function

		Private Shared Function ReadAll(table As DataTable) As List(Of {{ entity }})
			Dim list As New List(Of {{ entity }})()
			For Each row As DataRow In table.Rows
				list.Add(Read(row))
			Next
			Return list
		End Function
		{{~ if Table.GenerateSelectAllSP ~}}

		Public Function SelectAll() As List(Of {{ entity }})
			Return ReadAll(SqlHelper.ExecuteDataTable(ConnectionString, "{{ sp_name Setting Table Setting.SelectAllSPName }}"))
		End Function
		{{~ end ~}}
		{{~ if Table.GenerateSelectBySP && Table.PrimaryKeysCount > 0 ~}}

		Public Function SelectByPKs({{ for c in Table.PrimaryKeyColumns }}{{ if !for.first }}, {{ end }}[{{ c.MethodParamName }}] As {{ vb_type c }}{{ end }}) As {{ entity }}
			Dim list As List(Of {{ entity }}) = ReadAll(SqlHelper.ExecuteDataTable(ConnectionString, "{{ sp_name Setting Table Setting.SelectByPKsSPName }}"{{ for c in Table.PrimaryKeyColumns }}, SqlHelper.Parameter("{{ c.SqlParamName }}", [{{ c.MethodParamName }}]){{ end }}))
			Return If(list.Count = 0, Nothing, list(0))
		End Function
		{{~ end ~}}
		{{~ if Table.GenerateSelectBySP ~}}
		{{~ for f in Table.ForeignKeys ~}}
		{{~ if !f.IsExcluded ~}}

		Public Function {{ Setting.SelectBySPName }}{{ f.CodeName }}([{{ f.MethodParamName }}] As {{ vb_type f }}) As List(Of {{ entity }})
			Return ReadAll(SqlHelper.ExecuteDataTable(ConnectionString, "{{ sp_name Setting Table (Setting.SelectBySPName + f.CodeName) }}", SqlHelper.Parameter("{{ f.SqlParamName }}", [{{ f.MethodParamName }}])))
		End Function
		{{~ end ~}}
		{{~ end ~}}
		{{~ end ~}}
		{{~ if Table.GenerateInsertSP ~}}

		Public Sub Insert([{{ v }}] As {{ entity }})
			Dim identity As Object = SqlHelper.ExecuteScalar(ConnectionString, "{{ sp_name Setting Table Setting.InsertSPName }}"{{ for c in Table.WritableColumns }},
				SqlHelper.Parameter("{{ c.SqlParamName }}", [{{ v }}].{{ c.PropertyName }}){{ end }})
			{{~ if identity ~}}
			[{{ v }}].{{ Table.IdentityColumn.PropertyName }} = CType(Convert.ChangeType(identity, GetType({{ Table.IdentityColumn.VBNetTypeName }})), {{ Table.IdentityColumn.VBNetTypeName }})
			{{~ end ~}}
		End Sub
		{{~ end ~}}
		{{~ if Table.GenerateUpdateSP && Table.PrimaryKeysCount > 0 && (Table.UpdatableColumns | array.size) > 0 ~}}

		Public Sub Update([{{ v }}] As {{ entity }})
			SqlHelper.ExecuteNonQuery(ConnectionString, "{{ sp_name Setting Table Setting.UpdateSPName }}"{{ for c in Table.UpdateParamColumns }},
				SqlHelper.Parameter("{{ c.SqlParamName }}", [{{ v }}].{{ c.PropertyName }}){{ end }})
		End Sub
		{{~ end ~}}
		{{~ if Table.GenerateDeleteSP && Table.PrimaryKeysCount > 0 ~}}

		Public Sub Delete([{{ v }}] As {{ entity }})
			SqlHelper.ExecuteNonQuery(ConnectionString, "{{ sp_name Setting Table Setting.DeleteSPName }}"{{ for c in Table.PrimaryKeyColumns }},
				SqlHelper.Parameter("{{ c.SqlParamName }}", [{{ v }}].{{ c.PropertyName }}){{ end }})
		End Sub
		{{~ end ~}}

	End Class

End Namespace
