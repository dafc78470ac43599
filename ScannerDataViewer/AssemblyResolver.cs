using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ScannerDataViewer
{
    /// <summary>
    /// Finds an assembly that is not beside the program in the folder above it, which the language
    /// folders of the program share. Disposing unhooks it.
    /// </summary>
    public class AssemblyResolver : IDisposable
    {
        public Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            string folder = Path.GetDirectoryName(Path.GetDirectoryName(Application.ExecutablePath));
            string fileName = Path.Combine(folder ?? string.Empty, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(fileName) ? Assembly.LoadFrom(fileName) : null;
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= ResolveAssembly;
        }
    }
}
