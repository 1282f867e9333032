using System;
using System.IO;
using System.Windows.Forms;

namespace lcs3view
{
	static class Program
	{
		/// <summary>
		/// Opens the main window over the agenda folder given as the first argument, else the one
		/// saved in lcs3view.ini beside the exe.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			IniFile ini = new IniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lcs3view.ini"));
			Application.Run(new HostWindow(ini, args.Length > 0 ? args[0] : null));
		}
	}
}
