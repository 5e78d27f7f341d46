using System.Windows.Forms;
using System.Threading;
using System.Resources;

namespace SolnoVo
{
	public class SplashLauncher
	{
		static Form_SplashScreen splashOb = null;

		static Thread splashThread = null;

		public static void ShowSplash() 
		{
			// Display the splash screen
			splashThread = new Thread(new ThreadStart(StartSplash));
			splashThread.Name = "SplashScreenThread";
			splashThread.Start();

        }					

		static void StartSplash() 
		{
			splashOb = new Form_SplashScreen();
			splashOb.ShowDialog();
		}

		public static void CloseSplash() 
		{
			splashOb.IsClosing = true;
			splashThread.Join();
		}

		static void ReleaseSplash()
		{
			splashOb.Dispose();
			splashOb = null;
			splashThread = null;
		}
	}
}
