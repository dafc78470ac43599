/*
 * Bottom-docked panel with a single border and a height of 38 pixels, used as the strip that holds
 * dialog buttons at the foot of a form. Docking stretches it to the parent's width, so only the
 * height set here matters.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TALTANOR.Common.Control
{
    public class TALTANORDialogButtonPanel : Panel
    {

        private System.ComponentModel.IContainer components=null;

        public TALTANORDialogButtonPanel()
            : base()
        {
            InitializeComponent();

            Dock = DockStyle.Bottom;
            BorderStyle = BorderStyle.FixedSingle;
            // The current width is kept because bottom docking replaces it with the parent's
            // width.
            Size = new Size(this.Width, 38);
        }

        public TALTANORDialogButtonPanel(IContainer container)
            : this()
        {
            // Adding the panel to the container lets the container dispose it along with its
            // owner.
            container.Add(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }/*end class TALTANORDialogButtonPanel */
}
