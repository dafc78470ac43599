using System.Windows.Forms;

namespace DortaTro.XtFramework
{
    /// <summary>
    /// A module that the host shell shows: its control under its title.
    /// </summary>
    public interface IXtModule
    {
        void Activate();
        Control Control { get; }
        void Deactivate();
        void InitializeModule();
        string Title { get; }
    }
}
