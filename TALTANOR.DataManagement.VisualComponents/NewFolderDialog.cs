/*
 * Shows a fixed-size dialog with a prompt and one text box, titled and worded from resources.
 * Enter triggers okButton and Escape triggers cancelButton, and the caller reads the entered name
 * from the public text box once the dialog is gone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALTANOR.Common.Control;
using TALTANOR.DataManagement.VisualComponents.Properties;

namespace TALTANOR.DataManagement.VisualComponents
{
    /// <summary>
    /// Asks for a folder name; callers read m_newFolderName after the dialog closes. As in
    /// RenameDialog, Cancel leaves the text empty.
    /// </summary>
    public class NewFolderDialog : Form
    {
        private TALTANORDialogButton okButton;
        private TALTANORDialogButton cancelButton;
        public TextBox m_newFolderName;
        private Label PromptLabel;
        private TALTANORDialogButtonPanel buttonPanel;

        public NewFolderDialog()
        {
            InitializeComponent();

            this.Text = Resources.Text_NewFolder_Title;
            this.PromptLabel.Text = Resources.Text_NewFolder_prompt;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Escape also lands here, since cancelButton is the form's CancelButton.
            this.m_newFolderName.Text = string.Empty;
            this.Close();
        }

        protected override void OnShown(EventArgs e)
        {
            // Focus is set once the form is shown, so the user can type the name at once without
            // clicking the box.
            m_newFolderName.Focus();
            base.OnShown(e);
        }

        private void InitializeComponent()
        {
            this.okButton = new TALTANORDialogButton();
            this.cancelButton = new TALTANORDialogButton();
            this.m_newFolderName = new TextBox();
            this.PromptLabel = new Label();
            this.buttonPanel = new TALTANORDialogButtonPanel();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            this.okButton.ButtonType = ButtonType.Ok;
            this.okButton.Location = new Point(163, 4);
            this.cancelButton.ButtonType = ButtonType.Cancel;
            this.cancelButton.Location = new Point(283, 4);
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.PromptLabel.AutoSize = true;
            this.PromptLabel.Location = new Point(12, 41);
            this.m_newFolderName.Location = new Point(167, 38);
            this.m_newFolderName.Size = new Size(221, 20);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Controls.Add(this.okButton);
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(400, 132);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.PromptLabel);
            this.Controls.Add(this.m_newFolderName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.TopMost = true;
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
