using System.Reflection;

[assembly: AssemblyTitle("ScannerDataViewer")]
[assembly: AssemblyProduct("ScannerDataViewer")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
