/*
 * Shows a modal four-button prompt (Yes, Yes to All, No, Cancel) and returns the choice as a
 * MessageBoxResult instead of the form's DialogResult. ShowMessageDialog sets the title and text,
 * shows the form modally and returns the value the last button handler stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALTANOR.Common.Properties;

namespace TALTANOR.Common
{
    public partial class MultiFileOperationMessageBox : Form
    {
        /// <summary>
        /// Starts as Cancel, and Escape goes through the Cancel button, so leaving without Yes, Yes
        /// to All or No yields Cancel.
        /// </summary>
        MessageBoxResult result = MessageBoxResult.Cancel;
        public MultiFileOperationMessageBox()
        {
            InitializeComponent();
        }

        public String LabelText
        {
            get
            {
                return infolabel.Text;
            }
            set
            {
                infolabel.Text = value;
            }
        }
        public MessageBoxResult Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }

        public MessageBoxResult ShowMessageDialog(String label, String title)
        {
            this.Text = title;
            this.LabelText = label;
            this.ShowDialog();
            return result;
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            result = MessageBoxResult.Yes;
            this.DialogResult = DialogResult.Yes;
        }

        private void buttonYestoAll_Click(object sender, EventArgs e)
        {
            // DialogResult has no Yes-to-All value, so OK closes the dialog and the stored result
            // carries the real choice.
            result = MessageBoxResult.YesToAll;
            this.DialogResult = DialogResult.OK;
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            result = MessageBoxResult.No;
            this.DialogResult = DialogResult.No;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            result = MessageBoxResult.Cancel;
            this.DialogResult = DialogResult.Cancel;
        }

        private void MessageBoxCustomize_Paint(Object sender, PaintEventArgs e)
        {
            // Icon and bitmap are rebuilt and disposed on every paint, drawing a 40-pixel question
            // icon at 30,30, left of the label.
            using (Icon questionIcon = new Icon(SystemIcons.Question, 40, 40))
            using (Bitmap questionImage = questionIcon.ToBitmap())
            {
                e.Graphics.DrawImage(questionImage, new Point(30, 30));
            }
        }
    }
}
