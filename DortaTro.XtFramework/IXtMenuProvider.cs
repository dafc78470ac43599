using System.Windows.Forms;

namespace DortaTro.XtFramework
{
    /// <summary>
    /// A module that brings its own menu bar to the host shell.
    /// </summary>
    public interface IXtMenuProvider
    {
        MenuStrip MenuStrip { get; }
    }
}
