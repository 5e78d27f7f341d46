{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
{{~ entity = Table.CodeName + Setting.BELClassNameSuffix ~}}
{{~ biz = Table.CodeName + Setting.BLLClassNameSuffix ~}}
{{~ update = Table.GenerateUpdateSP && Table.PrimaryKeysCount > 0 && (Table.UpdatableColumns | array.size) > 0 ~}}
{{~ delete = Table.GenerateDeleteSP && Table.PrimaryKeysCount > 0 ~}}
Imports System
Imports System.Windows.Forms
Imports {{ Setting.RootNamespace }}.{{ Setting.BELNamespace }}
Imports {{ Setting.RootNamespace }}.{{ Setting.BLLNamespace }}

Namespace {{ Setting.RootNamespace }}.{{ Setting.WinUINamespace }}

	''' <summary>
	''' Lists the rows of {{ Table.FullName | html.escape }}.
	''' </summary>
	Public Class {{ Table.CodeName }}ListForm
		Inherits Form

		Private ReadOnly {{ Setting.BLLFieldName }} As New {{ biz }}()
		Private ReadOnly grid As New DataGridView()
		Private ReadOnly buttons As New FlowLayoutPanel()

		Public Sub New()
			Text = "{{ Table.Name | string.replace '"' '""' }}"
			ClientSize = New System.Drawing.Size(640, 400)
			grid.Dock = DockStyle.Fill
			grid.ReadOnly = True
			grid.AllowUserToAddRows = False
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect
			buttons.Dock = DockStyle.Bottom
			buttons.Height = 36
			{{~ if Table.GenerateInsertSP ~}}
			AddButton("&New", AddressOf New_Click)
			{{~ end ~}}
			{{~ if update ~}}
			AddButton("&Edit", AddressOf Edit_Click)
			{{~ end ~}}
			{{~ if delete ~}}
			AddButton("&Delete", AddressOf Delete_Click)
			{{~ end ~}}
			Controls.Add(grid)
			Controls.Add(buttons)
			AddHandler Load, Sub(sender As Object, e As EventArgs) RefreshList()
		End Sub

		Private Sub AddButton(caption As String, handler As EventHandler)
			Dim button As New Button()
			button.Text = caption
			AddHandler button.Click, handler
			buttons.Controls.Add(button)
		End Sub

		Private ReadOnly Property Selected As {{ entity }}
			Get
				Return If(grid.CurrentRow Is Nothing, Nothing, CType(grid.CurrentRow.DataBoundItem, {{ entity }}))
			End Get
		End Property

		Private Sub RefreshList()
			{{~ if Table.GenerateSelectAllSP ~}}
			grid.DataSource = {{ Setting.BLLFieldName }}.SelectAll()
			{{~ end ~}}
		End Sub
		{{~ if Table.GenerateInsertSP ~}}

		Private Sub New_Click(sender As Object, e As EventArgs)
			Dim item As New {{ entity }}()
			If New {{ Table.CodeName }}EditForm(item).ShowDialog(Me) = DialogResult.OK Then
				{{ Setting.BLLFieldName }}.Insert(item)
				RefreshList()
			End If
		End Sub
		{{~ end ~}}
		{{~ if update ~}}

		Private Sub Edit_Click(sender As Object, e As EventArgs)
			If Selected IsNot Nothing AndAlso New {{ Table.CodeName }}EditForm(Selected).ShowDialog(Me) = DialogResult.OK Then
				{{ Setting.BLLFieldName }}.Update(Selected)
			End If
			RefreshList()
		End Sub
		{{~ end ~}}
		{{~ if delete ~}}

		Private Sub Delete_Click(sender As Object, e As EventArgs)
			If Selected IsNot Nothing AndAlso MessageBox.Show(Me, "Delete the selected row?", Text, MessageBoxButtons.YesNo) = DialogResult.Yes Then
				{{ Setting.BLLFieldName }}.Delete(Selected)
				RefreshList()
			End If
		End Sub
		{{~ end ~}}

	End Class

End Namespace
