{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
{{~ entity = Table.CodeName + Setting.BELClassNameSuffix ~}}
Imports System.Windows.Forms
Imports {{ Setting.RootNamespace }}.{{ Setting.BELNamespace }}

Namespace {{ Setting.RootNamespace }}.{{ Setting.WinUINamespace }}

	''' <summary>
	''' Edits a row of {{ Table.FullName | html.escape }}.
	''' </summary>
	Public Class {{ Table.CodeName }}EditForm
		Inherits Form

		Public Sub New(item As {{ entity }})
			Text = "{{ Table.Name | string.replace '"' '""' }}"
			ClientSize = New System.Drawing.Size(420, 360)
			Dim properties As New PropertyGrid()
			properties.Dock = DockStyle.Fill
			properties.SelectedObject = item
			Dim buttons As New FlowLayoutPanel()
			buttons.Dock = DockStyle.Bottom
			buttons.Height = 36
			buttons.FlowDirection = FlowDirection.RightToLeft
			Dim cancel As New Button()
			cancel.Text = "Cancel"
			cancel.DialogResult = DialogResult.Cancel
			Dim ok As New Button()
			ok.Text = "OK"
			ok.DialogResult = DialogResult.OK
			buttons.Controls.Add(cancel)
			buttons.Controls.Add(ok)
			AcceptButton = ok
			CancelButton = cancel
			Controls.Add(properties)
			Controls.Add(buttons)
		End Sub

	End Class

End Namespace
