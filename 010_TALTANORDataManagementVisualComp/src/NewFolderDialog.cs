using System.Windows.Forms;

namespace TALTANOR.DataManagement.VisualComponents
{
    /// <summary>
    /// Asks for a folder name; callers read m_newFolderName after the dialog closes.
    /// </summary>
    public class NewFolderDialog : Form
    {
        public TextBox m_newFolderName = new TextBox();
    }
}
