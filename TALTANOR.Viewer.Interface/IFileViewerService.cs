using System.Collections.ObjectModel;
using DortaTro.XtFramework;

namespace TALTANOR.Viewer.Interface
{
    /// <summary>
    /// A service provider that shows files of the extensions it lists (upper case, no dot).
    /// </summary>
    public interface IFileViewerService : IXtServiceProvider
    {
        ReadOnlyCollection<string> SupportedFileExtensions { get; }
        void ShowFile(string filePath);
    }
}
