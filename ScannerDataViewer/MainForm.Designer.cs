namespace DortaTro.ScannerDataViewer
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.m_dataViewer = new DortaTro.Scanner.DataDisplay.Controls.DataWorkspace();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.m_loadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_printGraphMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_graphsPrintPreviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_textOnlyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_graphsOnlyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_textAndGraphsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_propertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_helpContentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_graphsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_contextMenuPropertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.m_graphsContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dataViewer
            // 
            this.m_dataViewer.AutoSize = true;
            this.m_dataViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dataViewer.Enabled = false;
            this.m_dataViewer.GraphsContextMenu = null;
            this.m_dataViewer.Location = new System.Drawing.Point(0, 24);
            this.m_dataViewer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_dataViewer.MinimumSize = new System.Drawing.Size(553, 419);
            this.m_dataViewer.Name = "m_dataViewer";
            this.m_dataViewer.Size = new System.Drawing.Size(634, 419);
            this.m_dataViewer.TabIndex = 0;
            this.m_dataViewer.Load += new System.EventHandler(this.DataViewerLoad);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(634, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_loadMenuItem,
            this.toolStripMenuItem3,
            this.m_printGraphMenuItem,
            this.m_graphsPrintPreviewMenuItem,
            this.toolStripMenuItem4,
            this.m_exitMenuItem});
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem1.Text = global::ScannerDataViewer.Properties.Resources.FileMenuItem;
            // 
            // m_loadMenuItem
            // 
            this.m_loadMenuItem.Name = "m_loadMenuItem";
            this.m_loadMenuItem.Size = new System.Drawing.Size(200, 22);
            this.m_loadMenuItem.Text = global::ScannerDataViewer.Properties.Resources.LoadMenuItem;
            this.m_loadMenuItem.Click += new System.EventHandler(this.LoadMenuItemClick);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(197, 6);
            // 
            // m_printGraphMenuItem
            // 
            this.m_printGraphMenuItem.Enabled = false;
            this.m_printGraphMenuItem.Name = "m_printGraphMenuItem";
            this.m_printGraphMenuItem.Size = new System.Drawing.Size(200, 22);
            this.m_printGraphMenuItem.Text = global::ScannerDataViewer.Properties.Resources.PrintGraphsMenuItem;
            this.m_printGraphMenuItem.Click += new System.EventHandler(this.PrintGraphMenuItem_Click);
            // 
            // m_graphsPrintPreviewMenuItem
            // 
            this.m_graphsPrintPreviewMenuItem.Enabled = false;
            this.m_graphsPrintPreviewMenuItem.Name = "m_graphsPrintPreviewMenuItem";
            this.m_graphsPrintPreviewMenuItem.Size = new System.Drawing.Size(200, 22);
            this.m_graphsPrintPreviewMenuItem.Text = global::ScannerDataViewer.Properties.Resources.GraphsPrintPreView;
            this.m_graphsPrintPreviewMenuItem.Click += new System.EventHandler(this.GraphsPrintPreviewMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(197, 6);
            // 
            // m_exitMenuItem
            // 
            this.m_exitMenuItem.Name = "m_exitMenuItem";
            this.m_exitMenuItem.Size = new System.Drawing.Size(200, 22);
            this.m_exitMenuItem.Text = global::ScannerDataViewer.Properties.Resources.ExitMenuItem;
            this.m_exitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_textOnlyMenuItem,
            this.m_graphsOnlyMenuItem,
            this.m_textAndGraphsMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = global::ScannerDataViewer.Properties.Resources.ViewMenuItem;
            // 
            // m_textOnlyMenuItem
            // 
            this.m_textOnlyMenuItem.Enabled = false;
            this.m_textOnlyMenuItem.Name = "m_textOnlyMenuItem";
            this.m_textOnlyMenuItem.Size = new System.Drawing.Size(159, 22);
            this.m_textOnlyMenuItem.Text = global::ScannerDataViewer.Properties.Resources.TextOnlyMenuItem;
            this.m_textOnlyMenuItem.Click += new System.EventHandler(this.TextOnlyMenuItem_Click);
            // 
            // m_graphsOnlyMenuItem
            // 
            this.m_graphsOnlyMenuItem.Enabled = false;
            this.m_graphsOnlyMenuItem.Name = "m_graphsOnlyMenuItem";
            this.m_graphsOnlyMenuItem.Size = new System.Drawing.Size(159, 22);
            this.m_graphsOnlyMenuItem.Text = global::ScannerDataViewer.Properties.Resources.GraphsOnlyMenuItem;
            this.m_graphsOnlyMenuItem.Click += new System.EventHandler(this.GraphsOnlyMenuItem_Click);
            // 
            // m_textAndGraphsMenuItem
            // 
            this.m_textAndGraphsMenuItem.Enabled = false;
            this.m_textAndGraphsMenuItem.Name = "m_textAndGraphsMenuItem";
            this.m_textAndGraphsMenuItem.Size = new System.Drawing.Size(159, 22);
            this.m_textAndGraphsMenuItem.Text = global::ScannerDataViewer.Properties.Resources.TextAndGraphsMenuItem;
            this.m_textAndGraphsMenuItem.Click += new System.EventHandler(this.TextAndGraphsMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_propertiesMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = global::ScannerDataViewer.Properties.Resources.ToolsMenuItem;
            // 
            // m_propertiesMenuItem
            // 
            this.m_propertiesMenuItem.Enabled = false;
            this.m_propertiesMenuItem.Image = global::ScannerDataViewer.Properties.Resources.PropertiesNut;
            this.m_propertiesMenuItem.Name = "m_propertiesMenuItem";
            this.m_propertiesMenuItem.Size = new System.Drawing.Size(127, 22);
            this.m_propertiesMenuItem.Text = global::ScannerDataViewer.Properties.Resources.PropertiesMenuItem;
            this.m_propertiesMenuItem.Click += new System.EventHandler(this.PropertiesToolStripMenuItem1_Click_1);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_helpContentsMenuItem,
            this.toolStripMenuItem1,
            this.m_aboutMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = global::ScannerDataViewer.Properties.Resources.HelpMenuItem;
            // 
            // m_helpContentsMenuItem
            // 
            this.m_helpContentsMenuItem.Name = "m_helpContentsMenuItem";
            this.m_helpContentsMenuItem.Size = new System.Drawing.Size(239, 22);
            this.m_helpContentsMenuItem.Text = global::ScannerDataViewer.Properties.Resources.ContentsMenuItem;
            this.m_helpContentsMenuItem.Click += new System.EventHandler(this.HelpContentsMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(236, 6);
            // 
            // m_aboutMenuItem
            // 
            this.m_aboutMenuItem.Name = "m_aboutMenuItem";
            this.m_aboutMenuItem.Size = new System.Drawing.Size(239, 22);
            this.m_aboutMenuItem.Text = global::ScannerDataViewer.Properties.Resources.AboutShopStreamDataViewer;
            this.m_aboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
            // 
            // m_graphsContextMenu
            // 
            this.m_graphsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_contextMenuPropertiesMenuItem});
            this.m_graphsContextMenu.Name = "contextMenuStrip1";
            this.m_graphsContextMenu.Size = new System.Drawing.Size(155, 28);
            // 
            // m_contextMenuPropertiesMenuItem
            // 
            this.m_contextMenuPropertiesMenuItem.Image = global::ScannerDataViewer.Properties.Resources.PropertiesNut;
            this.m_contextMenuPropertiesMenuItem.Name = "m_contextMenuPropertiesMenuItem";
            this.m_contextMenuPropertiesMenuItem.Size = new System.Drawing.Size(154, 24);
            this.m_contextMenuPropertiesMenuItem.Text = global::ScannerDataViewer.Properties.Resources.PropertiesMenuItem2;
            this.m_contextMenuPropertiesMenuItem.Click += new System.EventHandler(this.ContextMenuPropertiesMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 442);
            this.Controls.Add(this.m_dataViewer);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(650, 480);
            this.Name = "MainForm";
            this.Text = "ShopStream Connect™ Scanner DataViewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.m_graphsContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DortaTro.Scanner.DataDisplay.Controls.DataWorkspace m_dataViewer;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ContextMenuStrip m_graphsContextMenu;
        private System.Windows.Forms.ToolStripMenuItem m_contextMenuPropertiesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem m_loadMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem m_exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_textOnlyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_graphsOnlyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_textAndGraphsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_propertiesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_aboutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_helpContentsMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem m_printGraphMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_graphsPrintPreviewMenuItem;
        private ApplicationController controller = new ApplicationController();
       
    }
}
