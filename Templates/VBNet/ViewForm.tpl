{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
{{~ biz = View.CodeName + Setting.BLLClassNameSuffix ~}}
Imports System
Imports System.Windows.Forms
Imports {{ Setting.RootNamespace }}.{{ Setting.BLLNamespace }}

Namespace {{ Setting.RootNamespace }}.{{ Setting.WinUINamespace }}

	''' <summary>
	''' Shows the rows of {{ View.FullName | html.escape }}.
	''' </summary>
	Public Class {{ View.CodeName }}ViewForm
		Inherits Form

		Private ReadOnly {{ Setting.BLLFieldName }} As New {{ biz }}()

		Public Sub New()
			Text = "{{ View.Name | string.replace '"' '""' }}"
			ClientSize = New System.Drawing.Size(640, 400)
			Dim grid As New DataGridView()
			grid.Dock = DockStyle.Fill
			grid.ReadOnly = True
			Controls.Add(grid)
			{{~ if View.GenerateSelectAllSP ~}}
			AddHandler Load, Sub(sender As Object, e As EventArgs) grid.DataSource = {{ Setting.BLLFieldName }}.SelectAll()
			{{~ end ~}}
		End Sub

	End Class

End Namespace
