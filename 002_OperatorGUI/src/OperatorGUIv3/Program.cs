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
			Application.Run(new MainForm());
		}
	}
}
