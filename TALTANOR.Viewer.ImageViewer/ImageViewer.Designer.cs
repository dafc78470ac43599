using TALTANOR.Viewer.ImageViewer.Properties;
namespace TALTANOR.Viewer.ImageViewer
{
    partial class ImageViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageViewer));
            this.pbDisplay = new System.Windows.Forms.PictureBox();
            this.pnlPictureBox = new System.Windows.Forms.Panel();
            this.tsButtons = new System.Windows.Forms.ToolStrip();
            this.tsbExit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPrint = new System.Windows.Forms.ToolStripButton();
            this.tsbPrintPreview = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbDisplay)).BeginInit();
            this.pnlPictureBox.SuspendLayout();
            this.tsButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbDisplay
            // 
            resources.ApplyResources(this.pbDisplay, "pbDisplay");
            this.pbDisplay.MinimumSize = new System.Drawing.Size(75, 75);
            this.pbDisplay.Name = "pbDisplay";
            this.pbDisplay.TabStop = false;
            // 
            // pnlPictureBox
            // 
            resources.ApplyResources(this.pnlPictureBox, "pnlPictureBox");
            this.pnlPictureBox.Controls.Add(this.pbDisplay);
            this.pnlPictureBox.Name = "pnlPictureBox";
            // 
            // tsButtons
            // 
            this.tsButtons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbExit,
            this.toolStripSeparator1,
            this.tsbPrint,
            this.tsbPrintPreview});
            resources.ApplyResources(this.tsButtons, "tsButtons");
            this.tsButtons.Name = "tsButtons";
            this.tsButtons.Stretch = true;
            // 
            // tsbExit
            // 
            this.tsbExit.Image = global::TALTANOR.Viewer.ImageViewer.Properties.Resources.exit_PCLink_16x16;
            resources.ApplyResources(this.tsbExit, "tsbExit");
            this.tsbExit.Name = "tsbExit";
            this.tsbExit.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsbPrint
            // 
            this.tsbPrint.Image = global::TALTANOR.Viewer.ImageViewer.Properties.Resources.tripoli_button_print_16x16;
            resources.ApplyResources(this.tsbPrint, "tsbPrint");
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // tsbPrintPreview
            // 
            this.tsbPrintPreview.Image = global::TALTANOR.Viewer.ImageViewer.Properties.Resources.button_printpreview_16x16;
            resources.ApplyResources(this.tsbPrintPreview, "tsbPrintPreview");
            this.tsbPrintPreview.Name = "tsbPrintPreview";
            this.tsbPrintPreview.Click += new System.EventHandler(this.tsbPrintPreview_Click);
            // 
            // ImageViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tsButtons);
            this.Controls.Add(this.pnlPictureBox);
            this.Name = "ImageViewer";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            ((System.ComponentModel.ISupportInitialize)(this.pbDisplay)).EndInit();
            this.pnlPictureBox.ResumeLayout(false);
            this.tsButtons.ResumeLayout(false);
            this.tsButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.PictureBox pbDisplay;
        private System.Windows.Forms.Panel pnlPictureBox;
        private System.Windows.Forms.ToolStrip tsButtons;
        private System.Windows.Forms.ToolStripButton tsbExit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbPrint;
        private System.Windows.Forms.ToolStripButton tsbPrintPreview;
    }
}
