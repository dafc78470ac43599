using System.Windows.Forms;
using TALTANOR.DataManagement.VisualComponents.Properties;

namespace TALTANOR.DataManagement.VisualComponents
{
    public partial class DataManagerMain
    {
        /// <summary>
        /// Creates and lays out the controls that the code uses: the menu bar (handed to the host
        /// through MenuStrip), the tool bar, the folder tree with its tool bar and the default
        /// folder panel on the left, the tabs with the files lists and the system information,
        /// and the notes box and the preview pane below them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem1 = new ToolStripMenuItem();
            this.loadFileToolStripMenuItem = new ToolStripMenuItem();
            this.copyToToolStripMenuItem = new ToolStripMenuItem();
            this.moveToToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new ToolStripMenuItem();
            this.renameToolStripMenuItem1 = new ToolStripMenuItem();
            this.emailToolStripMenuItem1 = new ToolStripMenuItem();
            this.printToolStripMenuItem = new ToolStripMenuItem();
            this.screenToolStripMenuItem = new ToolStripMenuItem();
            this.refreshToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.editToolStripMenuItem1 = new ToolStripMenuItem();
            this.cutToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem1 = new ToolStripMenuItem();
            this.pasteToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolsToolStripMenuItem1 = new ToolStripMenuItem();
            this.eTHOSToolStripMenuItem9 = new ToolStripMenuItem();
            this.eTHOSToolStripMenuItem10 = new ToolStripMenuItem();
            this.optionsToolStripMenuItem1 = new ToolStripMenuItem();
            this.changeDefaultFolderPathToolStripMenuItem = new ToolStripMenuItem();
            this.m_ToolBarStrip = new ToolStrip();
            this.m_toolStripBtn_FileOpen = new ToolStripButton();
            this.m_toolStripBtn_EmailFile = new ToolStripButton();
            this.m_toolStripBtn_DeleteFile = new ToolStripButton();
            this.m_toolStripBtn_EditFile = new ToolStripButton();
            this.m_toolStripDropDownBtn_CopyTo = new ToolStripDropDownButton();
            this.m_toolStripDropDownBtn_MoveTo = new ToolStripDropDownButton();
            this.m_toolStripBtn_SaveFile = new ToolStripButton();
            this.m_DataListView_ContextMenu = new ContextMenuStrip(this.components);
            this.m_contextDL_LoadFile = new ToolStripMenuItem();
            this.m_contextDL_EmailFile = new ToolStripMenuItem();
            this.m_contextDL_DeleteFile = new ToolStripMenuItem();
            this.m_contextDL_Edit = new ToolStripMenuItem();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.m_contextDL_CopyTo = new ToolStripMenuItem();
            this.m_contextDL_MoveTo = new ToolStripMenuItem();
            this.m_PresetsListView_ContextMenu = new ContextMenuStrip(this.components);
            this.m_contextPre_EmailFile = new ToolStripMenuItem();
            this.m_contextPre_DeleteFile = new ToolStripMenuItem();
            this.m_contextPre_Edit = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.m_contextPre_CopyTo = new ToolStripMenuItem();
            this.m_contextPre_MoveTo = new ToolStripMenuItem();
            this.m_folderList_contextMenu = new ContextMenuStrip(this.components);
            this.refreshFolderListToolStripMenuItem = new ToolStripMenuItem();
            this.createNewFolderToolStripMenuItem = new ToolStripMenuItem();
            this.renameFolderToolStripMenuItem = new ToolStripMenuItem();
            this.deleteFolderToolStripMenuItem = new ToolStripMenuItem();
            this.m_PictureBoxToolTip = new ToolTip(this.components);
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.splitContainer3 = new SplitContainer();
            this.splitContainer4 = new SplitContainer();
            this.m_titleBarToolStrip = new ToolStrip();
            this.lblTitleBar = new ToolStripLabel();
            this.tsDirectoryTree = new ToolStrip();
            this.tsbRefreshFolderList = new ToolStripButton();
            this.tsbCreateNewFolder = new ToolStripButton();
            this.tsbRenameFolder = new ToolStripButton();
            this.tsbDeleteFolder = new ToolStripButton();
            this.ucDirectoryTree = new DirectoryTreeUserControl();
            this.ucDefaultFolderUserCtrl = new DefaultFolderUserCtrl();
            this.m_tabPageContainer = new TabControl();
            this.m_fileList_tabPage = new TabPage();
            this.m_presets_tabPage = new TabPage();
            this.m_SysInfo_tabPage = new TabPage();
            this.ucFilesListDortatroFiles = new FilesListDortatroFiles();
            this.ucFilesListPresets = new FilesListPresets();
            this.ucSysInfo_UserCtrl = new SysInfo_UserCtrl();
            this.m_additionalNotes_textBox = new TextBox();
            this.m_previewPane = new PictureBox();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem1, this.editToolStripMenuItem1, this.toolsToolStripMenuItem1});
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.loadFileToolStripMenuItem, this.copyToToolStripMenuItem, this.moveToToolStripMenuItem,
            this.deleteToolStripMenuItem1, this.renameToolStripMenuItem1, this.emailToolStripMenuItem1,
            this.printToolStripMenuItem, this.refreshToolStripMenuItem1, this.toolStripSeparator5, this.exitToolStripMenuItem});
            this.loadFileToolStripMenuItem.Click += new System.EventHandler(this.toolStripBtn_FileOpen_Click);
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
            this.renameToolStripMenuItem1.Click += new System.EventHandler(this.m_toolStripBtn_EditFile_Click);
            this.emailToolStripMenuItem1.Click += new System.EventHandler(this.emailToolStripMenuItem1_Click);
            this.printToolStripMenuItem.DropDownItems.Add(this.screenToolStripMenuItem);
            this.screenToolStripMenuItem.Click += new System.EventHandler(this.screenToolStripMenuItem1_Click);
            this.refreshToolStripMenuItem1.ShortcutKeys = Keys.F5;
            this.refreshToolStripMenuItem1.Click += new System.EventHandler(this.refreshToolStripMenuItem1_Click);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton_Exit_Click);
            this.editToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.cutToolStripMenuItem, this.copyToolStripMenuItem1, this.pasteToolStripMenuItem1});
            this.editToolStripMenuItem1.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem1_DropDownOpening);
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            this.copyToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
            this.pasteToolStripMenuItem1.Click += new System.EventHandler(this.pasteToolStripMenuItem1_Click);
            this.toolsToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.eTHOSToolStripMenuItem9, this.eTHOSToolStripMenuItem10, this.optionsToolStripMenuItem1});
            this.eTHOSToolStripMenuItem9.Text = Resources.Text_App_ToolsMenuBackup;
            this.eTHOSToolStripMenuItem9.Click += new System.EventHandler(this.backupETHOSToolStripMenuItem9_Click);
            this.eTHOSToolStripMenuItem10.Text = Resources.Text_App_ToolsMenuRestore;
            this.eTHOSToolStripMenuItem10.Click += new System.EventHandler(this.restoreETHOSToolStripMenuItem10_Click);
            this.optionsToolStripMenuItem1.DropDownItems.Add(this.changeDefaultFolderPathToolStripMenuItem);
            this.changeDefaultFolderPathToolStripMenuItem.Click += new System.EventHandler(this.changeDefaultFolderPathToolStripMenuItem_Click);
            // 
            // m_ToolBarStrip
            // 
            this.m_ToolBarStrip.Items.AddRange(new ToolStripItem[] {
            this.m_toolStripBtn_FileOpen, this.m_toolStripBtn_EmailFile, this.m_toolStripBtn_DeleteFile, this.m_toolStripBtn_EditFile,
            this.m_toolStripDropDownBtn_CopyTo, this.m_toolStripDropDownBtn_MoveTo, this.m_toolStripBtn_SaveFile});
            this.m_toolStripBtn_FileOpen.Click += new System.EventHandler(this.toolStripBtn_FileOpen_Click);
            this.m_toolStripBtn_EmailFile.Click += new System.EventHandler(this.toolStripBtn_EmailFile_Click);
            this.m_toolStripBtn_DeleteFile.Click += new System.EventHandler(this.m_toolStripBtn_DeleteFile_Click);
            this.m_toolStripBtn_EditFile.Click += new System.EventHandler(this.m_toolStripBtn_EditFile_Click);
            this.m_toolStripDropDownBtn_CopyTo.Text = "Copy To";
            this.m_toolStripDropDownBtn_MoveTo.Text = "Move To";
            this.m_toolStripBtn_SaveFile.Enabled = false;
            this.m_toolStripBtn_SaveFile.Click += new System.EventHandler(this.m_toolStripBtn_SaveFile_Click);
            // 
            // m_DataListView_ContextMenu
            // 
            this.m_DataListView_ContextMenu.Items.AddRange(new ToolStripItem[] {
            this.m_contextDL_LoadFile, this.m_contextDL_EmailFile, this.m_contextDL_DeleteFile, this.m_contextDL_Edit,
            this.toolStripSeparator8, this.m_contextDL_CopyTo, this.m_contextDL_MoveTo});
            this.m_DataListView_ContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.m_DataListView_ContextMenuStrip_Opening);
            this.m_contextDL_LoadFile.Click += new System.EventHandler(this.m_contextMenu_LoadFile_Click);
            this.m_contextDL_EmailFile.Click += new System.EventHandler(this.m_contextMenu_EmailFile_Click);
            this.m_contextDL_DeleteFile.Click += new System.EventHandler(this.m_contextMenu_DeleteFile_Click);
            this.m_contextDL_Edit.Click += new System.EventHandler(this.m_contextMenu_EditFile_Click);
            // 
            // m_PresetsListView_ContextMenu
            // 
            this.m_PresetsListView_ContextMenu.Items.AddRange(new ToolStripItem[] {
            this.m_contextPre_EmailFile, this.m_contextPre_DeleteFile, this.m_contextPre_Edit,
            this.toolStripSeparator4, this.m_contextPre_CopyTo, this.m_contextPre_MoveTo});
            this.m_PresetsListView_ContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.m_PresetsListView_ContextMenu_Opening);
            this.m_contextPre_EmailFile.Click += new System.EventHandler(this.m_contextMenu_EmailFile_Click);
            this.m_contextPre_DeleteFile.Click += new System.EventHandler(this.m_contextMenu_DeleteFile_Click);
            this.m_contextPre_Edit.Click += new System.EventHandler(this.m_contextMenu_EditFile_Click);
            // 
            // m_folderList_contextMenu
            // 
            this.m_folderList_contextMenu.Items.AddRange(new ToolStripItem[] {
            this.refreshFolderListToolStripMenuItem, this.createNewFolderToolStripMenuItem,
            this.renameFolderToolStripMenuItem, this.deleteFolderToolStripMenuItem});
            this.m_folderList_contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.m_folderList_contextMenu_Opening);
            this.m_folderList_contextMenu.Closed += new ToolStripDropDownClosedEventHandler(this.m_folderList_contextMenu_Closed);
            this.refreshFolderListToolStripMenuItem.Click += new System.EventHandler(this.refreshFolderListToolStripMenuItem_Click);
            this.createNewFolderToolStripMenuItem.Click += new System.EventHandler(this.createNewFolderToolStripMenuItem_Click);
            this.renameFolderToolStripMenuItem.Click += new System.EventHandler(this.renameFolderToolStripMenuItem_Click);
            this.deleteFolderToolStripMenuItem.Click += new System.EventHandler(this.deleteFolderToolStripMenuItem_Click);
            // 
            // splitContainer1: the folder side on the left, the files side on the right
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Size = new System.Drawing.Size(1000, 675);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            // 
            // splitContainer2: the folder tree above the default folder panel
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Size = new System.Drawing.Size(300, 675);
            this.splitContainer2.SplitterDistance = 440;
            this.splitContainer2.Panel1.Controls.Add(this.ucDirectoryTree);
            this.splitContainer2.Panel1.Controls.Add(this.tsDirectoryTree);
            this.splitContainer2.Panel1.Controls.Add(this.m_titleBarToolStrip);
            this.splitContainer2.Panel2.Controls.Add(this.ucDefaultFolderUserCtrl);
            this.m_titleBarToolStrip.Items.Add(this.lblTitleBar);
            this.tsDirectoryTree.Items.AddRange(new ToolStripItem[] {
            this.tsbRefreshFolderList, this.tsbCreateNewFolder, this.tsbRenameFolder, this.tsbDeleteFolder});
            this.tsbRefreshFolderList.Click += new System.EventHandler(this.tsbRefreshFolderList_Click);
            this.tsbCreateNewFolder.Click += new System.EventHandler(this.tsbCreateNewFolder_Click);
            this.tsbRenameFolder.Click += new System.EventHandler(this.tsbRenameFolder_Click);
            this.tsbDeleteFolder.Click += new System.EventHandler(this.tsbDeleteFolder_Click);
            // 
            // ucDirectoryTree
            // 
            this.ucDirectoryTree.Dock = DockStyle.Fill;
            this.ucDirectoryTree.ContextMenuStrip = this.m_folderList_contextMenu;
            this.ucDirectoryTree.BeforeSelect += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.ucDirectoryTree_BeforeSelect);
            this.ucDirectoryTree.AfterSelect += new System.EventHandler(this.ucDirectoryTree_AfterSelect);
            this.ucDirectoryTree.DeviceChanged += new System.EventHandler<TALTANOR.DeviceManagement.Interface.DeviceEventArgs>(this.ucDirectoryTree_DeviceChanged);
            this.ucDirectoryTree.DragOver += new DragEventHandler(this.ucDirectoryTree_DragOver);
            this.ucDirectoryTree.DragDrop += new DragEventHandler(this.ucDirectoryTree_DragDrop);
            this.ucDirectoryTree.KeyDown += new KeyEventHandler(this.ucDirectoryTree_KeyDown);
            // 
            // ucDefaultFolderUserCtrl
            // 
            this.ucDefaultFolderUserCtrl.Dock = DockStyle.Fill;
            this.ucDefaultFolderUserCtrl.AllowDrop = true;
            this.ucDefaultFolderUserCtrl.DragOver += new DragEventHandler(this.ucDefaultFolderUserCtrl_DragOver);
            this.ucDefaultFolderUserCtrl.DragDrop += new DragEventHandler(this.ucDefaultFolderUserCtrl_DragDrop);
            // 
            // splitContainer3: the tabs above the notes and the preview
            // 
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.Orientation = Orientation.Horizontal;
            this.splitContainer3.Size = new System.Drawing.Size(696, 675);
            this.splitContainer3.SplitterDistance = 470;
            this.splitContainer3.Panel1.Controls.Add(this.m_tabPageContainer);
            this.splitContainer3.Panel2.Controls.Add(this.splitContainer4);
            // 
            // m_tabPageContainer
            // 
            this.m_tabPageContainer.Dock = DockStyle.Fill;
            this.m_tabPageContainer.TabPages.AddRange(new TabPage[] {
            this.m_fileList_tabPage, this.m_presets_tabPage, this.m_SysInfo_tabPage});
            // The files tabs are set up when one is chosen: Mono raises a tab page's Enter again
            // each time focus moves into it, and FilesListTabPage_Enter itself focuses the list.
            this.m_tabPageContainer.SelectedIndexChanged += new System.EventHandler(this.FilesListTabPage_Enter);
            this.m_fileList_tabPage.Controls.Add(this.ucFilesListDortatroFiles);
            this.m_presets_tabPage.Controls.Add(this.ucFilesListPresets);
            this.m_SysInfo_tabPage.Controls.Add(this.ucSysInfo_UserCtrl);
            this.m_SysInfo_tabPage.Enter += new System.EventHandler(this.SysInfoTabPage_Enter);
            this.ucFilesListDortatroFiles.Dock = DockStyle.Fill;
            this.ucFilesListDortatroFiles.ContextMenuStrip = this.m_DataListView_ContextMenu;
            this.ucFilesListDortatroFiles.SelectionChanged += new System.EventHandler(this.FilesList_SelectionChanged);
            this.ucFilesListDortatroFiles.FileActivated += new System.EventHandler<FileListEventArgs>(this.FilesList_FileActivated);
            this.ucFilesListDortatroFiles.KeyDown += new KeyEventHandler(this.FilesList_KeyDown);
            this.ucFilesListPresets.Dock = DockStyle.Fill;
            this.ucFilesListPresets.ContextMenuStrip = this.m_PresetsListView_ContextMenu;
            this.ucFilesListPresets.SelectionChanged += new System.EventHandler(this.FilesList_SelectionChanged);
            this.ucFilesListPresets.FileActivated += new System.EventHandler<FileListEventArgs>(this.FilesList_FileActivated);
            this.ucFilesListPresets.KeyDown += new KeyEventHandler(this.FilesList_KeyDown);
            this.ucSysInfo_UserCtrl.Dock = DockStyle.Fill;
            // 
            // splitContainer4: the notes box beside the preview pane
            // 
            this.splitContainer4.Dock = DockStyle.Fill;
            this.splitContainer4.Size = new System.Drawing.Size(696, 201);
            this.splitContainer4.SplitterDistance = 440;
            this.splitContainer4.Panel1.Controls.Add(this.m_additionalNotes_textBox);
            this.splitContainer4.Panel2.Controls.Add(this.m_previewPane);
            this.m_additionalNotes_textBox.Dock = DockStyle.Fill;
            this.m_additionalNotes_textBox.Multiline = true;
            this.m_additionalNotes_textBox.ScrollBars = ScrollBars.Vertical;
            this.m_additionalNotes_textBox.TextChanged += new System.EventHandler(this.m_additionalNotes_textBox_TextChanged);
            this.m_previewPane.Dock = DockStyle.Fill;
            this.m_previewPane.Resize += new System.EventHandler(this.PreviewPane_Resize);
            // 
            // DataManagerMain
            // 
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.m_ToolBarStrip);
            this.Size = new System.Drawing.Size(1000, 700);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
