using System;
using System.Windows.Forms;

namespace TALTANOR.Common
{
    /// <summary>
    /// Extension to System.Windows.Forms.MessageBox.
    /// Use when message box doesn't need to parented by a window.
    /// Whith it you can display a topmost message box with no parent.
    /// </summary>
    public static class TopMostMessageBox
    {
        /// <summary>
        /// Displays a message box with no parent window.
        /// It is topmost.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <returns>DialogResult that the user choosen.</returns>
        public static DialogResult Show(string message)
        {
            return Show(message, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// Displays a message box with no parent window.
        /// It is topmost.
        /// </summary>
        /// <param name="message">Message content.</param>
        /// <param name="title">Title of the message box.</param>
        /// <returns>DialogResult that the user choosen.</returns>
        public static DialogResult Show(string message, string title)
        {
            return Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// Displays a message box with no parent window.
        /// It is topmost.
        /// </summary>
        /// <param name="message">Message content.</param>
        /// <param name="title">Title of the message box.</param>
        /// <param name="buttons">Buttons that are shown on the message box.</param>
        /// <param name="icons">Icons that are shown on the message box.</param>
        /// <returns>DialogResult that the user choosen.</returns>
        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icons)
        {
            // The hidden owner form gives the box a top-most parent without needing an application
            // window.
            Form openedForm = new Form();

            // Note: the initial position of the form depends on the location
            // and size of the form when it is visible for first time only.
            // So first we minimize the size of the form to its min size.
            openedForm.Size = new System.Drawing.Size(1, 1);
            openedForm.StartPosition = FormStartPosition.Manual;
            System.Drawing.Rectangle rect = SystemInformation.VirtualScreen;
            // X is taken from Bottom and Y from Right, but both are beyond the virtual screen's
            // extent, so the 1x1 form is placed off every monitor.
            openedForm.Location = new System.Drawing.Point(rect.Bottom + 10, rect.Right + 10);
            // just to initial the internal form handle
            // without setting the size back to its original
            // so we can set the position without the form is moved.
            openedForm.Show();
            openedForm.Focus();
            openedForm.BringToFront();
            // TopMost is set on the owner so the modal box opened over it also stays above other
            // windows.
            openedForm.TopMost = true;

            DialogResult result = MessageBox.Show(openedForm, message, title, buttons, icons);

            // Runs only after the user closes the box; if MessageBox.Show throws, the form is not
            // disposed.
            openedForm.Dispose();   // cleanup

            return result;
        }
    }
}
