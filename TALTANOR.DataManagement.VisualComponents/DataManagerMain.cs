/*
 * Hosts the main data-manager view: a directory tree of PC drives and Dortatro devices, data and
 * preset file lists, a preview pane, a system-info tab, and the menus and toolbars that act on
 * them. The DeviceController_ handlers receive device add, remove and change events and keep the
 * directory tree and the Copy To and Move To destination lists in step. Each of those lists exists
 * in four places: the toolbar drop-down, the File menu, the data-list context menu and the
 * preset-list context menu. AddToCopyList and AddToMoveList fill all four together through
 * CreateDeviceMenuItem, and the Remove methods find entries again by the device name stored as
 * each item's key. CurrentlySelectedIDevice is read while entries are built, so the lists reflect
 * the selection only as of their last rebuild. The last folder browsed is kept between sessions
 * through the application settings.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DortaTro.XtFramework;
using TALTANOR.Common;
using TALTANOR.DataManagement.VisualComponents.Properties;
using TALTANOR.DeviceManagement;
using TALTANOR.DeviceManagement.Interface;
using TALTANOR.Viewer.Interface;

#endregion

namespace TALTANOR.DataManagement.VisualComponents
{
    public partial class DataManagerMain : UserControl
    {
        private IXtServiceBroker m_xtBroker;

        /// <summary>
        /// Source of the disk and Dortatro device collections that RefreshSubMenuLists rebuilds the
        /// Copy To and Move To menus from. It may be null; a rebuild then leaves those menus empty.
        /// </summary>
        private IDeviceConnectionWatcher m_deviceWatcher;

        /// <summary>
        /// Starts empty and is filled from the LastFolderBrowsed setting by ReadUserConfigSettings.
        /// The value saved there is either a full folder path or the str_CDrive setting.
        /// </summary>
        private string _lastFolderBrowsed = "";
        /// <summary>
        /// Allocated in the constructor, so it is not null once the control exists.
        /// </summary>
        private List<IFileViewerService> m_fileViewerServices;

        /// <summary>
        /// The fields below are the designer-built controls. UpdateUIText overwrites many of their
        /// captions and tooltips from Resources at run time.
        /// </summary>
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem loadToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem emailToolStripMenuItem;
        private ToolStripMenuItem renameToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem copyToDeviceToolStripMenuItem;
        private ToolStripMenuItem moveToDeviceToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem launchHelpToolStripMenuItem;
        private ToolStripMenuItem usersManualToolStripMenuItem;
        private ToolStripMenuItem aboutPCLink2007ToolStripMenuItem;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private ImageList m_MyComputerTreeImages;
        private SplitContainer splitContainer3;
        private SplitContainer splitContainer4;
        private PictureBox m_previewPane;
        private ToolTip m_PictureBoxToolTip;
        private ToolStripButton m_EmailBtn;
        private ToolStripButton m_UpdateCheckBtn;
        private ToolStripButton m_DeleteFileBtn;
        private ToolStripPanel BottomToolStripPanel;
        private ToolStripPanel TopToolStripPanel;
        private ToolStripPanel RightToolStripPanel;
        private ToolStripPanel LeftToolStripPanel;
        private ToolStripContentPanel ContentPanel;
        private ToolStripDropDownButton m_MoveFileBtn;
        private ToolStripMenuItem eTHOSToolStripMenuItem;
        private ToolStripMenuItem mODISToolStripMenuItem;
        private ToolStripDropDownButton m_CopyFileBtn;
        private ToolStripMenuItem eTHOSToolStripMenuItem1;
        private ToolStripMenuItem mODISToolStripMenuItem1;
        private ToolStripMenuItem eTHOSToolStripMenuItem2;
        private ToolStripMenuItem moToolStripMenuItem;
        private ToolStripMenuItem eTHOSToolStripMenuItem3;
        private ToolStripMenuItem mODISToolStripMenuItem2;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem eTHOSToolStripMenuItem4;
        private ToolStripMenuItem mODISToolStripMenuItem3;
        private ToolStripMenuItem backupToolStripMenuItem;
        private ToolStripMenuItem eTHOSToolStripMenuItem5;
        private ToolStripMenuItem restoreToolStripMenuItem;
        private ToolStripMenuItem eTHOSToolStripMenuItem6;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem fileToolStripMenuItem1;
        private ToolStripMenuItem copyToToolStripMenuItem;
        private ToolStripMenuItem moveToToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem1;
        private ToolStripMenuItem renameToolStripMenuItem1;
        private ToolStripMenuItem emailToolStripMenuItem1;
        private ToolStripMenuItem refreshToolStripMenuItem1;
        private ToolStripMenuItem editToolStripMenuItem1;
        private ToolStripMenuItem copyToolStripMenuItem1;
        private ToolStripButton m_toolStripBtn_EmailFile;
        private ToolStripMenuItem pasteToolStripMenuItem1;
        private ToolStripMenuItem toolsToolStripMenuItem1;
        private ToolStripMenuItem eTHOSToolStripMenuItem9;
        private ToolStripMenuItem eTHOSToolStripMenuItem10;
        private ToolStripMenuItem optionsToolStripMenuItem1;
        private ToolStripButton m_toolStripBtn_DeleteFile;
        private ToolStripDropDownButton m_toolStripDropDownBtn_CopyTo;
        private ToolStripDropDownButton m_toolStripDropDownBtn_MoveTo;
        private ToolStripButton m_toolStripBtn_FileOpen;
        private ToolStripButton m_toolStripBtn_EditFile;
        private ToolStripMenuItem loadFileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ContextMenuStrip m_DataListView_ContextMenu;
        private ImageList m_FileImages;
        private ToolStripMenuItem m_contextDL_LoadFile;
        private ToolStripMenuItem m_contextDL_EmailFile;
        private ToolStripMenuItem m_contextDL_DeleteFile;
        private ToolStripMenuItem m_contextDL_CopyTo;
        private ToolStripMenuItem m_contextDL_MoveTo;
        private ToolStripMenuItem m_contextDL_Edit;
        private ToolStripSeparator toolStripSeparator8;
        private ContextMenuStrip m_folderList_contextMenu;
        private ToolStripMenuItem refreshFolderListToolStripMenuItem;
        private ToolStripMenuItem createNewFolderToolStripMenuItem;
        private ToolStripMenuItem cutToolStripMenuItem;
        public TextBox m_additionalNotes_textBox;
        private ToolStripButton m_toolStripBtn_SaveFile;
        private ToolStripMenuItem changeDefaultFolderPathToolStripMenuItem;
        private DirectoryTreeUserControl ucDirectoryTree;
        private TabControl m_tabPageContainer;
        private TabPage m_fileList_tabPage;
        private TabPage m_presets_tabPage;
        private TabPage m_SysInfo_tabPage;
        private SysInfo_UserCtrl ucSysInfo_UserCtrl;
        private FilesListDortatroFiles ucFilesListDortatroFiles;
        private FilesListPresets ucFilesListPresets;
        private ToolStrip m_ToolBarStrip;
        private ContextMenuStrip m_PresetsListView_ContextMenu;
        private ToolStripMenuItem m_contextPre_EmailFile;
        private ToolStripMenuItem m_contextPre_DeleteFile;
        private ToolStripMenuItem m_contextPre_Edit;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem m_contextPre_CopyTo;
        private ToolStripMenuItem m_contextPre_MoveTo;
        private DefaultFolderUserCtrl ucDefaultFolderUserCtrl;
        private ToolStripMenuItem renameFolderToolStripMenuItem;
        private ToolStripMenuItem deleteFolderToolStripMenuItem;
        private ToolStrip m_titleBarToolStrip;
        private ToolStripButton btnTitleBar;
        private ToolStripLabel lblTitleBar;
        private ToolStrip tsDirectoryTree;
        private ToolStripButton tsbRefreshFolderList;
        private ToolStripButton tsbCreateNewFolder;
        private ToolStripButton tsbDeleteFolder;
        private ToolStripButton tsbRenameFolder;
        private ToolStripContainer tscDirectoryTree;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem screenToolStripMenuItem;

        public DataManagerMain()
        {
            InitializeComponent();

            m_fileViewerServices = new List<IFileViewerService>();
        }

        /// <summary>
        /// Shared selection state, read by AddToCopyList, AddToMoveList, RefreshSubMenuLists and
        /// DeviceController_DeviceRemoved.
        /// </summary>
        private IDevice _currentlySelectedIDevice;

        public IDevice CurrentlySelectedIDevice
        {
            get
            {
                return _currentlySelectedIDevice;
            }
            // The setter only stores the value and rebuilds nothing. The Copy To and Move To menus
            // keep their old tooltips and hidden entries until RefreshSubMenuLists runs again.
            set
            {
                _currentlySelectedIDevice = value;
            }
        }

        #region private methods

        /// <summary>
        /// Updates the text.
        /// </summary>
        private void UpdateUIText()
        {
            // The caption comes from the application's product name. Every other text below comes
            // from the strongly typed Resources strings, so it follows the current UI culture.
            Text = Application.ProductName;

            m_fileList_tabPage.Text = Resources.Text_App_DataTabName;
            m_presets_tabPage.Text = Resources.Text_App_PresetTabName;
            m_SysInfo_tabPage.Text = Resources.Text_App_SysInfoTabName;

            // File menu entries. Each gets a caption and a tooltip, and some reuse one resource
            // string for both.
            fileToolStripMenuItem1.Text = Resources.Text_App_FileMenuFile;

            loadFileToolStripMenuItem.Text = Resources.Text_App_FileMenuLoad;
            loadFileToolStripMenuItem.ToolTipText = Resources.Text_App_FileMenuLoad;
            copyToToolStripMenuItem.Text = Resources.Text_App_FileMenuCopy;
            copyToToolStripMenuItem.ToolTipText = Resources.Text_App_FileMenuCopyTTip;
            moveToToolStripMenuItem.Text = Resources.Text_App_FileMenuMove;
            moveToToolStripMenuItem.ToolTipText = Resources.Text_App_FileMenuMoveTTip;
            deleteToolStripMenuItem1.Text = Resources.Text_App_FileMenuDelete;
            deleteToolStripMenuItem1.ToolTipText = Resources.Text_App_FileMenuDeleteTTip;
            renameToolStripMenuItem1.Text = Resources.Text_App_FileMenuEdit;
            renameToolStripMenuItem1.ToolTipText = Resources.Text_App_FileMenuEditTTip;
            emailToolStripMenuItem1.Text = Resources.Text_App_FileMenuEmail;
            emailToolStripMenuItem1.ToolTipText = Resources.Text_App_FileMenuEmailTTip;
            refreshToolStripMenuItem1.Text = Resources.Text_App_FileMenuRefresh;
            refreshToolStripMenuItem1.ToolTipText = Resources.Text_App_FileMenuRefreshTTip;
            printToolStripMenuItem.Text = Resources.Text_App_PrintMenu;
            printToolStripMenuItem.ToolTipText = Resources.Text_App_PrintMenu;
            screenToolStripMenuItem.Text = Resources.Text_App_ScreenMenu;
            screenToolStripMenuItem.ToolTipText = Resources.Text_App_ScreenMenu;

            // Edit menu entries. Each uses one string for both caption and tooltip.
            editToolStripMenuItem1.Text = Resources.Text_App_FileMenuEdit;
            editToolStripMenuItem1.ToolTipText = Resources.Text_App_FileMenuEdit;
            cutToolStripMenuItem.Text = Resources.Text_App_EditMenuCutFiles;
            cutToolStripMenuItem.ToolTipText = Resources.Text_App_EditMenuCutFiles;
            copyToolStripMenuItem1.Text = Resources.Text_App_EditMenuCopyFiles;
            copyToolStripMenuItem1.ToolTipText = Resources.Text_App_EditMenuCopyFiles;
            pasteToolStripMenuItem1.Text = Resources.Text_App_EditMenuPasteFiles;
            pasteToolStripMenuItem1.ToolTipText = Resources.Text_App_EditMenuPasteFiles;

            // Tools menu entries. The default-folder item is the only one here with a separate
            // tooltip string.
            toolsToolStripMenuItem1.Text = Resources.Text_App_ToolsMenu;
            toolsToolStripMenuItem1.ToolTipText = Resources.Text_App_ToolsMenu;
            optionsToolStripMenuItem1.Text = Resources.Text_App_ToolsMenuOptions;
            optionsToolStripMenuItem1.ToolTipText = Resources.Text_App_ToolsMenuOptions;
            changeDefaultFolderPathToolStripMenuItem.Text = Resources.Text_App_ToolsMenuChangeDefFldr;
            changeDefaultFolderPathToolStripMenuItem.ToolTipText = Resources.Text_App_ToolsMenuChangeDefFldrTTip;

            // Toolbar buttons get only their tooltips in this block. Their captions are set at the
            // end of this method.
            m_toolStripBtn_FileOpen.ToolTipText = Resources.Text_App_FileMenuLoad;
            m_toolStripBtn_EmailFile.ToolTipText = Resources.Text_App_FileMenuEmailTTip;
            m_toolStripBtn_DeleteFile.ToolTipText = Resources.Text_App_FileMenuDeleteTTip;
            m_toolStripBtn_EditFile.ToolTipText = Resources.Text_App_FileMenuEditTTip;
            m_toolStripDropDownBtn_CopyTo.ToolTipText = Resources.Text_App_FileMenuCopy;
            m_toolStripDropDownBtn_MoveTo.ToolTipText = Resources.Text_App_FileMenuMove;
            m_toolStripBtn_SaveFile.ToolTipText = Resources.Text_App_ToolbarSaveNotes;

            // Data-list context menu. These items get captions only, and several captions reuse
            // the tooltip strings of the matching File menu items.
            m_contextDL_LoadFile.Text = Resources.Text_App_FileMenuLoad;
            m_contextDL_EmailFile.Text = Resources.Text_App_FileMenuEmailTTip;
            m_contextDL_DeleteFile.Text = Resources.Text_App_FileMenuDeleteTTip;
            m_contextDL_Edit.Text = Resources.Text_App_FileMenuEdit;
            m_contextDL_CopyTo.Text = Resources.Text_App_FileMenuCopy;
            m_contextDL_MoveTo.Text = Resources.Text_App_FileMenuMove;

            // Preset-list context menu, filled the same way as the data-list menu. Where a
            // property is assigned twice, the later assignment is the one that stays.
            m_contextPre_EmailFile.Text = Resources.Text_App_FileMenuEmailTTip;
            m_contextPre_CopyTo.Text = Resources.Text_App_FileMenuEmailTTip;
            m_contextPre_DeleteFile.Text = Resources.Text_App_FileMenuDeleteTTip;
            m_contextPre_Edit.Text = Resources.Text_App_FileMenuEdit;
            m_contextPre_CopyTo.Text = Resources.Text_App_FileMenuCopy;
            m_contextPre_MoveTo.Text = Resources.Text_App_FileMenuMove;

            // Folder-tree context menu captions.
            refreshFolderListToolStripMenuItem.Text = Resources.Text_App_ContextMenuRefreshFldrs;
            createNewFolderToolStripMenuItem.Text = Resources.Text_App_ContextMenuCreateFldr;
            renameFolderToolStripMenuItem.Text = Resources.Text_App_ContextMenuRenameFolder;
            deleteFolderToolStripMenuItem.Text = Resources.Text_App_ContextMenuDeleteFolder;

            // The folder toolbar reuses the folder context menu strings for both caption and
            // tooltip, so the two show the same wording.
            tsbRefreshFolderList.Text = Resources.Text_App_ContextMenuRefreshFldrs;
            tsbRefreshFolderList.ToolTipText = Resources.Text_App_ContextMenuRefreshFldrs;
            tsbCreateNewFolder.Text = Resources.Text_App_ContextMenuCreateFldr;
            tsbCreateNewFolder.ToolTipText = Resources.Text_App_ContextMenuCreateFldr;
            tsbDeleteFolder.Text = Resources.Text_App_ContextMenuDeleteFolder;
            tsbDeleteFolder.ToolTipText = Resources.Text_App_ContextMenuDeleteFolder;
            tsbRenameFolder.Text = Resources.Text_App_ContextMenuRenameFolder;
            tsbRenameFolder.ToolTipText = Resources.Text_App_ContextMenuRenameFolder;
            lblTitleBar.Text = Resources.Text_App_ModuleSplitterText;

            // Toolbar button captions, separate from the tooltips assigned above.
            m_toolStripBtn_FileOpen.Text = Resources.Text_App_ToolstripOpen;
            m_toolStripBtn_EmailFile.Text = Resources.Text_App_ToolstripEmail;
            m_toolStripBtn_EditFile.Text = Resources.Text_App_ToolstripEdit;
            m_toolStripBtn_DeleteFile.Text = Resources.Text_App_ToolstripDelete;
            m_toolStripBtn_SaveFile.Text = Resources.Text_App_ToolstripSave;
        }

        /// <summary>
        /// Reads the user config settings.
        /// </summary>
        private void ReadUserConfigSettings()
        {
            // Only this one setting is read back. It holds whatever SaveUserConfigSettings stored
            // in the previous session.
            _lastFolderBrowsed = Settings.Default.LastFolderBrowsed;
            
        }

        /// <summary>
        /// Saves the user config settings.
        /// </summary>
        private void SaveUserConfigSettings()
        {
            // The finally block writes the settings even if reading the tree's selection throws.
            // In that case the value loaded at start is written back unchanged.
            try
            {
                // Keep track of the view and selected tab
                IDevice selDevice = ucDirectoryTree.SelectedDevice;
                System.IO.DirectoryInfo dirInfo = ucDirectoryTree.SelectedPath;
                // With no selected device the setting keeps the value it had, so the previously
                // saved folder carries over to the next session.
                if (selDevice != null)
                {
                    // Only a folder on a fixed, non-Dortatro drive is remembered. For a Dortatro
                    // device, or a removable or other drive type, the saved path falls back to the
                    // C drive, so the next session does not start on a device that may no longer
                    // be connected.
                    if (!selDevice.IsDortatroDevice && selDevice.DriveType == System.IO.DriveType.Fixed && dirInfo != null)
                    {
                        Settings.Default.LastFolderBrowsed = dirInfo.FullName;
                    }
                    else
                    {
                        // Always save the C drive.
                        Settings.Default.LastFolderBrowsed = Settings.Default.str_CDrive;
                    }
                }
            }
            finally
            {
                Settings.Default.Save();
            }
        }

        private void RefreshAllControls()
        {
            RefreshDirectoryTree();
            RefreshFilesLists();
            // PictureBox.Refresh invalidates the pane and forces an immediate repaint. It does not
            // reload the image.
            m_previewPane.Refresh();
            RefreshSysInfo();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.UserControl.FontChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnFontChanged(EventArgs e)
        {
            // The notes box gets a bold copy of the control's new font. The Font(Font, FontStyle)
            // constructor replaces the whole style, so an italic or underlined font becomes plain
            // bold. Setting the font explicitly stops the text box from following the ambient
            // font, so this override is what keeps its size and family in step. It runs before
            // base.OnFontChanged, so the bold font is already in place when FontChanged listeners
            // run.
            m_additionalNotes_textBox.Font = new Font(Font, FontStyle.Bold);
            base.OnFontChanged(e);
        }

        #endregion

        /// <summary>
        /// Entries are appended to the ends of the menus. Unlike RefreshSubMenuLists, this does not
        /// keep disk entries ahead of Dortatro ones.
        /// </summary>
        private void DeviceController_DeviceAdded(object sender, DeviceEventArgs e)
        {
            ucDirectoryTree.AddDevice(e.Device);
            // The C drive tooltip is built from CurrentlySelectedIDevice as it stands before the
            // SelectDevice call below.
            AddToCopyList(e.Device);
            AddToMoveList(e.Device);

            // Selection comes last, after the device's tree node and menu entries already exist.
            ucDirectoryTree.SelectDevice(e.Device);
        }

        private void DeviceController_DeviceRemoved(object sender, DeviceEventArgs e)
        {
            // Entries are removed by device name from all four Copy To and Move To menus. If no
            // entry was added for this device, for example a drive that is neither the C drive nor
            // a Dortatro device, RemoveByKey finds nothing and the menus are left as they are.
            ucDirectoryTree.RemoveDevice(e.Device);
            RemoveFromCopyList(e.Device);
            RemoveFromMoveList(e.Device);

            // == on the interface type compares references. Only the very device object that is
            // currently selected causes its drive to be cleared from the tree.
            if (CurrentlySelectedIDevice == e.Device)
            {
                ucDirectoryTree.ClearDisconnectedDrive(e.Device);
            }
        }

        private void DeviceController_DeviceChanged(object sender, DeviceEventArgs e)
        {
            // Reuses the folder-list refresh click handler and passes the device event arguments
            // as its EventArgs. It then refreshes system info and rebuilds the destination menus,
            // so tooltips and hidden entries match the current selection.
            refreshFolderListToolStripMenuItem_Click(sender, e); 
            RefreshSysInfo();
            RefreshSubMenuLists();
        }

        /// <summary>
        /// Rebuilds every Copy To and Move To list from scratch. Clearing first keeps entries from
        /// being duplicated when this runs again after AddToCopyList or AddToMoveList have already
        /// added some. Disk devices are added before Dortatro devices, so the PC data folder entry
        /// comes first in each list.
        /// </summary>
        private void RefreshSubMenuLists()
        {
            // All eight menus are cleared, because each Add call below always appends to all four
            // menus of its kind.
            m_toolStripDropDownBtn_CopyTo.DropDownItems.Clear();
            copyToToolStripMenuItem.DropDownItems.Clear();
            m_contextDL_CopyTo.DropDownItems.Clear();
            m_contextPre_CopyTo.DropDownItems.Clear();

            m_toolStripDropDownBtn_MoveTo.DropDownItems.Clear();
            moveToToolStripMenuItem.DropDownItems.Clear();
            m_contextDL_MoveTo.DropDownItems.Clear();
            m_contextPre_MoveTo.DropDownItems.Clear();

            // Without a watcher the menus stay empty, but the hiding step below still runs.
            if (m_deviceWatcher != null)
            {
                // Example: with the C drive, a USB stick and one Dortatro unit, the Add methods
                // skip the stick. This loop adds only the PC data folder entry, and the next loop
                // adds the unit, so each menu ends with two entries.
                foreach (IDevice device in m_deviceWatcher.DiskDevices)
                {
                    AddToCopyList(device);
                    AddToMoveList(device);
                }

                foreach (IDevice device in m_deviceWatcher.DortatroDevices)
                {
                    AddToCopyList(device);
                    AddToMoveList(device);
                }
            }


            // When a Dortatro device is selected, its own entry is hidden so files cannot be copied
            // or moved onto the device they came from. This must run after the lists are filled,
            // because the entries it hides are created by the loops above.
            if (CurrentlySelectedIDevice != null && CurrentlySelectedIDevice.IsDortatroDevice)
            {
                HideCopyListDevice(CurrentlySelectedIDevice);
                HideMoveListDevice(CurrentlySelectedIDevice);
            }

        }
        /// <summary>
        /// Adds a copy destination for the device to the toolbar drop-down, the File menu and both
        /// list context menus, keeping all four in step. Only the PC's C drive and Dortatro devices
        /// get an entry; any other drive returns without adding anything.
        /// </summary>
        private void AddToCopyList(IDevice device)
        {
            String deviceName;
            Image deviceImage;
            String toolTipText;
            // One handler instance is attached to all four items. Each item carries its own device
            // in Tag.
            EventHandler OnClickHandler = new EventHandler(CopyTo_Handler);

            //Files are never copied TO the root of the PC's C drive.
            //Therefore, the path displayed to the user is the DataFolderPath.
            if (!device.IsDortatroDevice
                && device.DriveLetter.StartsWith(Settings.Default.str_CDrive))
            {
                deviceName = Resources.Text_PCDataFolder;
                // The PC data folder entry has no image.
                deviceImage = null;
                // The C drive tooltip depends on the device selected at the moment the entry is
                // built. When a Dortatro device is selected, it shows that device's PC data folder;
                // otherwise it shows the drive's own DataFolderPath. The text is not updated
                // later, so the lists have to be rebuilt for the tooltip to follow a new
                // selection.
                if (CurrentlySelectedIDevice != null)
                {
                    if (CurrentlySelectedIDevice.IsDortatroDevice)
                    {
                        toolTipText = GetPCDataFolder(CurrentlySelectedIDevice);
                    }
                    else
                    {
                        toolTipText = device.DataFolderPath;
                    }
                }
                else
                {
                    toolTipText = device.DataFolderPath;
                }
            }
            else if (device.IsDortatroDevice)
            {
                // Dortatro entries show the device's own name and image, with its data folder as
                // the tooltip.
                deviceName = device.Name;
                deviceImage = device.DeviceImage;
                toolTipText = device.DataFolderPath;
            }
            else
            {
                // Every other non-Dortatro drive is left out of all four menus.
                return;
            }

            // Four separate items are needed because a ToolStripItem belongs to one item
            // collection at a time. Adding the same instance to a second menu would take it out of
            // the first.
            ToolStripMenuItem toolStripButton = CreateDeviceMenuItem(device, deviceImage, deviceName, toolTipText, OnClickHandler);
            ToolStripMenuItem menuFile = CreateDeviceMenuItem(device, deviceImage, deviceName, toolTipText, OnClickHandler);
            ToolStripMenuItem contextDL = CreateDeviceMenuItem(device, deviceImage, deviceName, toolTipText, OnClickHandler);
            ToolStripMenuItem contextPre = CreateDeviceMenuItem(device, deviceImage, deviceName, toolTipText, OnClickHandler);

            m_toolStripDropDownBtn_CopyTo.DropDownItems.Add(toolStripButton);
            copyToToolStripMenuItem.DropDownItems.Add(menuFile);
            m_contextDL_CopyTo.DropDownItems.Add(contextDL);
            m_contextPre_CopyTo.DropDownItems.Add(contextPre);
        }


        /// <summary>
        /// Removal depends on item.Name being the device name. CreateDeviceMenuItem sets this even
        /// for the PC data folder entry, whose caption differs. RemoveByKey removes only the first
        /// item with that name in each menu.
        /// </summary>
        private void RemoveFromCopyList(IDevice device)
        {
            m_toolStripDropDownBtn_CopyTo.DropDownItems.RemoveByKey(device.Name);
            copyToToolStripMenuItem.DropDownItems.RemoveByKey(device.Name);
            m_contextDL_CopyTo.DropDownItems.RemoveByKey(device.Name);
            m_contextPre_CopyTo.DropDownItems.RemoveByKey(device.Name);
        }


        /// <summary>
        /// Move counterpart of AddToCopyList. It applies the same rules: one entry each in four
        /// menus, the C drive shown as the PC data folder, and other non-Dortatro drives skipped.
        /// Changes here should be matched there.
        /// </summary>
        private void AddToMoveList(IDevice device)
        {
            String deviceName;
            Image deviceImage;
            String toolTipText;
            // The one difference from AddToCopyList is the click handler, MoveTo_Handler instead
            // of CopyTo_Handler.
            EventHandler OnClickHandler = new EventHandler(MoveTo_Handler);

            //Files are never moved to the root of the PC's C drive.
            //Therefore, the path displayed to the user is the DataFolderPath.
            if (!device.IsDortatroDevice
                && device.DriveLetter.StartsWith(Settings.Default.str_CDrive))
            {
                deviceName = Resources.Text_PCDataFolder;
                deviceImage = null;
                // As in AddToCopyList, the tooltip reflects the selection only as of this call. A
                // later selection change needs a rebuild for it to update.
                if (CurrentlySelectedIDevice != null)
                {
                    if (CurrentlySelectedIDevice.IsDortatroDevice)
                    {
                        toolTipText = GetPCDataFolder(CurrentlySelectedIDevice);
                    }
                    else
                    {
                        toolTipText = device.DataFolderPath;
                    }
                }
                else
                {
                    toolTipText = device.DataFolderPath;
                }
            }
            else if (device.IsDortatroDevice)
            {
                deviceName = device.Name;
                deviceImage = device.DeviceImage;
                toolTipText = device.DataFolderPath;

                
            }
            else
            {
                return;
            }

            ToolStripMenuItem toolStripButton = CreateDeviceMenuItem(device, deviceImage, deviceName, toolTipText, OnClickHandler);
            ToolStripMenuItem menuFile = CreateDeviceMenuItem(device, deviceImage, deviceName, toolTipText, OnClickHandler);
            ToolStripMenuItem contextDL = CreateDeviceMenuItem(device, deviceImage, deviceName, toolTipText, OnClickHandler);
            ToolStripMenuItem contextPre = CreateDeviceMenuItem(device, deviceImage, deviceName, toolTipText, OnClickHandler);

            m_toolStripDropDownBtn_MoveTo.DropDownItems.Add(toolStripButton);
            moveToToolStripMenuItem.DropDownItems.Add(menuFile);
            m_contextDL_MoveTo.DropDownItems.Add(contextDL);
            m_contextPre_MoveTo.DropDownItems.Add(contextPre);
        }

        /// <summary>
        /// Uses the same key lookup as RemoveFromCopyList, applied to the four Move To menus.
        /// </summary>
        private void RemoveFromMoveList(IDevice device)
        {
            m_toolStripDropDownBtn_MoveTo.DropDownItems.RemoveByKey(device.Name);
            moveToToolStripMenuItem.DropDownItems.RemoveByKey(device.Name);
            m_contextDL_MoveTo.DropDownItems.RemoveByKey(device.Name);
            m_contextPre_MoveTo.DropDownItems.RemoveByKey(device.Name);
        }

        /// <summary>
        /// Builds one destination entry. Name is the key the Remove methods look up, Tag keeps the
        /// device, and the handler is attached to each item, so every copy in every menu raises it.
        /// </summary>
        private ToolStripMenuItem CreateDeviceMenuItem(IDevice device, Image image, String text, String toolTipText, EventHandler OnClickHandler)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();

            item.Text = text;
            // The key is the device name, not the display text, so RemoveByKey still finds the C
            // drive entry that is shown as the PC data folder.
            item.Name = device.Name;
            item.Image = image;            
            item.ToolTipText = toolTipText;
            item.Click += OnClickHandler;

            // The device reference travels with the item, so a shared click handler that receives
            // this item as sender can reach the chosen destination.
            item.Tag = device;

            return item;
        }
    }
}
