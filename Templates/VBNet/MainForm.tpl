{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
Imports System
Imports System.Windows.Forms

Namespace {{ Project.Setting.RootNamespace }}.{{ Project.Setting.WinUINamespace }}

	''' <summary>
	''' Opens the form of each table and view.
	''' </summary>
	Partial Public Class MainForm
		Inherits Form

		Public Sub New()
			InitializeComponent()
		End Sub
		{{~ for t in Project.Database.AvailableTables ~}}

		Private Sub {{ t.CodeName }}Button_Click(sender As Object, e As EventArgs)
			Dim form As New {{ t.CodeName }}ListForm()
			form.Show(Me)
		End Sub
		{{~ end ~}}
		{{~ for v in Project.Database.AvailableViews ~}}

		Private Sub {{ v.CodeName }}Button_Click(sender As Object, e As EventArgs)
			Dim form As New {{ v.CodeName }}ViewForm()
			form.Show(Me)
		End Sub
		{{~ end ~}}

	End Class

End Namespace
