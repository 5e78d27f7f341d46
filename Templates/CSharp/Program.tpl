{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
using System;
using System.Windows.Forms;

namespace {{ Setting.RootNamespace }}.{{ Setting.WinUINamespace }}
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
