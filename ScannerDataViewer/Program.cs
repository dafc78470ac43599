/*
 * Starts the application: it sets visual styles and text rendering, sets the thread's UI culture,
 * and attaches an assembly resolver to AssemblyResolve before running MainForm. The resolver is
 * disposed once Application.Run returns.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace DortaTro.ScannerDataViewer
{
	public static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentUICulture;

			using (global::ScannerDataViewer.AssemblyResolver assemblyResolver = new global::ScannerDataViewer.AssemblyResolver())
			{
				AppDomain.CurrentDomain.AssemblyResolve += assemblyResolver.ResolveAssembly;

				Application.Run(new MainForm());
			}
		}
	}
}
