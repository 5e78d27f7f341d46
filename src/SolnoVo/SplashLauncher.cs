using System.Windows.Forms;
using System.Threading;
using System.Resources;

namespace SolnoVo
{
	public class SplashLauncher
	{
		static Form_SplashScreen splashOb = null;

		static Thread splashThread = null;

		// set once the splash is on screen: the main window is built after it, never beside it
		static ManualResetEvent splashShown = new ManualResetEvent(false);

		public static void ShowSplash() 
		{
			// Display the splash screen
			splashThread = new Thread(new ThreadStart(StartSplash));
			splashThread.Name = "SplashScreenThread";
			splashThread.Start();
			// Returns only after the splash form has raised Shown on its own thread.
			splashShown.WaitOne();

        }					

		static void StartSplash() 
		{
			splashOb = new Form_SplashScreen();
			splashOb.Shown += delegate { splashShown.Set(); };
			// ShowDialog runs its own message loop on the splash thread, so the splash keeps
			// painting while the caller builds the main window.
			splashOb.ShowDialog();
		}

		public static void CloseSplash() 
		{
			splashOb.IsClosing = true;
			// Join returns only once ShowDialog on the splash thread has returned.
			splashThread.Join();
			ReleaseSplash();
		}

		static void ReleaseSplash()
		{
			splashOb.Dispose();
			splashOb = null;
			splashThread = null;
		}
	}
}
