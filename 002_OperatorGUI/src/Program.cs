using System;
using System.Windows.Forms;

namespace FenvaLio.SightMax.OperatorGUIv3
{
	/// <summary>
	/// Starts the operator console.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		static void Main()
		{
			// Under Mono a WCF call made on the UI thread waits for a continuation that the WinForms
			// synchronization context would run on that same, blocked thread: leave it uninstalled.
			WindowsFormsSynchronizationContext.AutoInstall = false;
			// Set before this first form exists, because creating a control installs the context.
			Application.Run(new MainForm());
		}
	}
}
