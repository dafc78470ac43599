using System.Windows.Forms;

namespace TALTANOR.DataManagement.VisualComponents
{
    /// <summary>
    /// Edits a scope recording's header (year, make, component, condition) and its file name.
    /// </summary>
    public class EditLabscopeFileDialog : Form
    {
        public ComboBox m_YearComboBox = new ComboBox();
        public ComboBox m_MakeComboBox = new ComboBox();
        public ComboBox m_ComponentComboBox = new ComboBox();
        public ComboBox m_Condition_ComboBox = new ComboBox();
        public TextBox m_fileNameTextBox = new TextBox();
    }
}
