/*
 * Shows a small form that asks for a new file name and exposes the entry box publicly so the name
 * can be read after the form closes. After the designer layout is built, UpdateUIText swaps the
 * placeholder texts for resource strings. OK closes the form and leaves the typed text in place.
 * Cancel clears the text before closing, so an empty name marks a cancelled rename. Both labels
 * are re-derived as bold copies of the form font on load and whenever that font changes.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing;
using TALTANOR.Common;
using TALTANOR.Common.Control;
using TALTANOR.DataManagement.VisualComponents.Properties;
#endregion

namespace TALTANOR.DataManagement.VisualComponents
{
    public class RenameDialog : Form
    {
        private IContainer components;
        private TALTANORDialogButton button1;
        private TALTANORDialogButton button2;
        public TextBox m_NewFileName;
        public Label PromptLabel;
        public Label InfoLabel;
        private TALTANORDialogButtonPanel taltanorDialogButtonPanel1;

        public RenameDialog()
        {
            InitializeComponent();

            // Must follow InitializeComponent, since the labels and buttons are null until it
            // runs; it overwrites the designer's placeholder captions.
            UpdateUIText();
            m_NewFileName.Focus();
        }

        private void UpdateUIText()
        {
            this.Text = Resources.Text_NewFileName_Title;
            this.PromptLabel.Text = Resources.Text_NewFileName_prompt;
            this.InfoLabel.Text = Resources.Text_NewFileName_addInfo;
            this.button2.Text = CommonStrings.Text_Ok;
            this.button1.Text = CommonStrings.Text_Cancel;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Emptying the box first means a cancelled dialog yields an empty name, whereas OK keeps
        /// whatever was typed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.m_NewFileName.Text = string.Empty;
            this.Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Builds the bold font from the form's current Font, so the labels follow an inherited
            // font size instead of the designer's fixed 8.25 pt.
            this.InfoLabel.Font = new Font(this.Font, FontStyle.Bold);
            this.PromptLabel.Font = new Font(this.Font, FontStyle.Bold);

            base.OnLoad(e);
        }

        /// <summary>
        /// Focus is repeated here because the constructor's call runs before the form is visible,
        /// when the box may not accept focus yet.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            m_NewFileName.Focus();
            base.OnShown(e);
        }

        private void RenameDialog_Load(object sender, EventArgs e)
        {

        }

        protected override void OnFontChanged(EventArgs e)
        {
            this.InfoLabel.Font = new Font(this.Font, FontStyle.Bold);
            this.PromptLabel.Font = new Font(this.Font, FontStyle.Bold);
            base.OnFontChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The buttons and the panel were created with components as their container, so
            // disposing it releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RenameDialog));
            this.button1 = new TALTANORDialogButton(this.components);
            this.button2 = new TALTANORDialogButton(this.components);
            this.m_NewFileName = new TextBox();
            this.PromptLabel = new Label();
            this.InfoLabel = new Label();
            this.taltanorDialogButtonPanel1 = new TALTANORDialogButtonPanel(this.components);
            this.taltanorDialogButtonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.ButtonType = ButtonType.Cancel;
            this.button1.DialogResult = DialogResult.Cancel;
            this.button1.ImageAlign = ContentAlignment.MiddleLeft;
            this.button1.ImageIndex = 2;
            this.button1.Location = new Point(283, 4);
            this.button1.Margin = new Padding(10, 5, 10, 5);
            this.button1.Name = "button1";
            this.button1.Size = new Size(100, 28);
            this.button1.TabIndex = 0;
            this.button1.Text = "&Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.ButtonType = ButtonType.Ok;
            this.button2.DialogResult = DialogResult.OK;
            this.button2.ImageAlign = ContentAlignment.MiddleLeft;
            this.button2.ImageIndex = 4;
            this.button2.Location = new Point(163, 4);
            this.button2.Margin = new Padding(10, 5, 10, 5);
            this.button2.Name = "button2";
            this.button2.Size = new Size(100, 28);
            this.button2.TabIndex = 1;
            this.button2.Text = "&Ok";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // m_NewFileName
            // 
            this.m_NewFileName.Location = new Point(167, 38);
            this.m_NewFileName.Name = "m_NewFileName";
            this.m_NewFileName.Size = new Size(221, 20);
            this.m_NewFileName.TabIndex = 2;
            // 
            // PromptLabel
            // 
            this.PromptLabel.AutoSize = true;
            this.PromptLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.PromptLabel.Location = new Point(12, 41);
            this.PromptLabel.Name = "PromptLabel";
            this.PromptLabel.Size = new Size(102, 13);
            this.PromptLabel.TabIndex = 3;
            this.PromptLabel.Text = "xNew File Name:";
            // 
            // InfoLabel
            // 
            this.InfoLabel.AutoSize = true;
            this.InfoLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.InfoLabel.Location = new Point(424, 41);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Size = new Size(93, 13);
            this.InfoLabel.TabIndex = 4;
            this.InfoLabel.Text = "x(no extension)";
            // 
            // taltanorDialogButtonPanel1
            // 
            this.taltanorDialogButtonPanel1.BorderStyle = BorderStyle.FixedSingle;
            this.taltanorDialogButtonPanel1.Controls.Add(this.button1);
            this.taltanorDialogButtonPanel1.Controls.Add(this.button2);
            this.taltanorDialogButtonPanel1.Dock = DockStyle.Bottom;
            this.taltanorDialogButtonPanel1.Location = new Point(0, 94);
            this.taltanorDialogButtonPanel1.Name = "taltanorButtonPanel1";
            this.taltanorDialogButtonPanel1.Size = new Size(548, 38);
            this.taltanorDialogButtonPanel1.TabIndex = 5;
            // 
            // RenameDialog
            // 
            this.AcceptButton = this.button2;
            this.AutoSize = true;
            this.CancelButton = this.button1;
            this.ClientSize = new Size(548, 132);
            this.Controls.Add(this.taltanorDialogButtonPanel1);
            this.Controls.Add(this.InfoLabel);
            this.Controls.Add(this.PromptLabel);
            this.Controls.Add(this.m_NewFileName);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "xEnter New File Name:";
            this.TopMost = true;
            this.Load += new EventHandler(this.RenameDialog_Load);
            this.taltanorDialogButtonPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
