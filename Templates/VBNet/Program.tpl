{{~ comment = "'" ~}}
{{ include 'Header.tpl' }}
Imports System
Imports System.Windows.Forms

Namespace {{ Setting.RootNamespace }}.{{ Setting.WinUINamespace }}

	Friend Module Program

		<STAThread()>
		Friend Sub Main()
			Application.EnableVisualStyles()
			Application.SetCompatibleTextRenderingDefault(False)
			Application.Run(New MainForm())
		End Sub

	End Module

End Namespace
