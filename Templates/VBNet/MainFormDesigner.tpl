{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
Namespace {{ Project.Setting.RootNamespace }}.{{ Project.Setting.WinUINamespace }}

	Partial Class MainForm

		Private components As System.ComponentModel.IContainer = Nothing
		Private buttonPanel As System.Windows.Forms.FlowLayoutPanel

		Protected Overrides Sub Dispose(disposing As Boolean)
			If disposing AndAlso components IsNot Nothing Then
				components.Dispose()
			End If
			MyBase.Dispose(disposing)
		End Sub

		Private Sub InitializeComponent()
			Me.buttonPanel = New System.Windows.Forms.FlowLayoutPanel()
			Me.SuspendLayout()
			Me.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill
			Me.buttonPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown
			{{~ for t in Project.Database.AvailableTables ~}}
			Me.AddButton("{{ t.Name | string.replace '"' '""' }}", New System.EventHandler(AddressOf Me.{{ t.CodeName }}Button_Click))
			{{~ end ~}}
			{{~ for v in Project.Database.AvailableViews ~}}
			Me.AddButton("{{ v.Name | string.replace '"' '""' }}", New System.EventHandler(AddressOf Me.{{ v.CodeName }}Button_Click))
			{{~ end ~}}
			Me.ClientSize = New System.Drawing.Size(320, 480)
			Me.Controls.Add(Me.buttonPanel)
			Me.Name = "MainForm"
			Me.Text = "{{ Project.Setting.Name }}"
			Me.ResumeLayout(False)
		End Sub

		Private Sub AddButton(caption As String, handler As System.EventHandler)
			Dim button As New System.Windows.Forms.Button()
			button.Text = caption
			button.Width = 280
			AddHandler button.Click, handler
			Me.buttonPanel.Controls.Add(button)
		End Sub

	End Class

End Namespace
