/*
 * Menu, toolbar and context-menu handlers of the DataManagerMain control for working on files and
 * folders. Copy and move commands read the target device from the Tag of the clicked menu item,
 * run the transfer between DortatroFileMgmt.StartTransaction and EndTransaction, and refresh the
 * file lists afterwards. Copy and cut put one text on the clipboard: a key, a colon, then file
 * paths joined by Path.PathSeparator; paste splits that same layout back into files. Folder
 * commands from menus act on the tree's highlighted directory when there is one, else on the
 * selected one, and then clear the highlight. Opening a file hands it to the first viewer service
 * that lists its extension, while codes files go to an external viewer program started with
 * quoted, escaped arguments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using TALTANOR.Common;
using TALTANOR.DeviceManagement;
using TALTANOR.DeviceManagement.Interface;
using TALTANOR.Viewer.Interface;

namespace TALTANOR.DataManagement.VisualComponents
{
    public partial class DataManagerMain : UserControl
    {
        /// <summary>
        /// Hides the device's entry in each of the four Copy To menus: toolbar drop-down, file
        /// menu, data-list context menu and presets context menu. Find with false searches only the
        /// direct children, matching on item Name against device.Name. Items are hidden, not
        /// removed. Each match is cast to ToolStripMenuItem, so a match of another item type would
        /// throw.
        /// </summary>
        private void HideCopyListDevice(IDevice device)
        {
            ToolStripItem[] dropDownMenuItems = m_toolStripDropDownBtn_CopyTo.DropDownItems.Find(device.Name, false);
            ToolStripItem[] fileMenuItems = copyToToolStripMenuItem.DropDownItems.Find(device.Name, false);
            ToolStripItem[] contextMenuItemsDataList = m_contextDL_CopyTo.DropDownItems.Find(device.Name, false);
            ToolStripItem[] contextMenuItemsPresetsList = m_contextPre_CopyTo.DropDownItems.Find(device.Name, false);

            foreach (ToolStripItem item in dropDownMenuItems)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
                menuItem.Visible = false;
            }

            foreach (ToolStripItem item in fileMenuItems)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
                menuItem.Visible = false;
            }

            foreach (ToolStripItem item in contextMenuItemsDataList)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
                menuItem.Visible = false;
            }

            foreach (ToolStripItem item in contextMenuItemsPresetsList)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
                menuItem.Visible = false;
            }
        }

        /// <summary>
        /// Same as HideCopyListDevice, but for the four Move To menus.
        /// </summary>
        private void HideMoveListDevice(IDevice device)
        {
            ToolStripItem[] dropDownMenuItems = m_toolStripDropDownBtn_MoveTo.DropDownItems.Find(device.Name, false);
            ToolStripItem[] fileMenuItems = moveToToolStripMenuItem.DropDownItems.Find(device.Name, false);
            ToolStripItem[] contextMenuItemsDataList = m_contextDL_MoveTo.DropDownItems.Find(device.Name, false);
            ToolStripItem[] contextMenuItemsPresetsList = m_contextPre_MoveTo.DropDownItems.Find(device.Name, false);

            foreach (ToolStripItem item in dropDownMenuItems)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
                menuItem.Visible = false;
            }

            foreach (ToolStripItem item in fileMenuItems)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
                menuItem.Visible = false;
            }

            foreach (ToolStripItem item in contextMenuItemsDataList)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
                menuItem.Visible = false;
            }

            foreach (ToolStripItem item in contextMenuItemsPresetsList)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
                menuItem.Visible = false;
            }
        }

        /// <summary>
        /// Copies the active list's selected files to the device stored in the clicked item's Tag.
        /// A Dortatro target gets a device copy; any other target is handled as a copy to a PC
        /// folder. Exceptions are shown in an error box. The finally block runs on every exit,
        /// including the early returns above StartTransaction, so EndTransaction and
        /// RefreshFilesLists run even when no transaction was started.
        /// </summary>
        private void CopyTo_Handler(object sender, EventArgs e)
        {
            try
            {

                IDevice copyToDevice = ((ToolStripMenuItem)sender).Tag as IDevice;
                IDevice copyFromDevice = ucDirectoryTree.SelectedDevice;

                if (this.ActiveFilesList == null) { return; }

                List<DortatroFile> filesToTransfer = this.ActiveFilesList.SelectedFiles;

                // The single-file flag is set on DortatroFileMgmt before the transaction starts:
                // one file sets it, two or more clear it, and zero files shows a message and
                // leaves.
                if (filesToTransfer.Count == 1)
                {
                    DortatroFileMgmt.IsSingleFileOperation = true;
                }
                else if (filesToTransfer.Count > 1)
                {
                    DortatroFileMgmt.IsSingleFileOperation = false;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.Text_App_NoFilesSelectedMsg,
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Cursor.Current changes the wait cursor for the whole application, not only for
                // this control, and the finally block puts it back.
                Cursor.Current = Cursors.WaitCursor;

                DortatroFileMgmt.StartTransaction();

                // A target that is not a Dortatro device is treated as a PC folder. That branch
                // needs a source device in the tree to work out the folder, otherwise nothing is
                // copied.
                if (copyToDevice.IsDortatroDevice)
                {
                    this.CopyToDevice(copyToDevice, filesToTransfer, false);
                }
                else if (copyFromDevice != null)
                {
                    // The folder is worked out from CurrentlySelectedIDevice. copyFromDevice only
                    // decides whether this branch runs.
                    this.CopyToFolder(GetPCDataFolder(this.CurrentlySelectedIDevice), filesToTransfer, false);
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                DortatroFileMgmt.EndTransaction();

                this.RefreshFilesLists();

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Moves the selected files to the device in the clicked item's Tag. It follows the same
        /// steps as CopyTo_Handler but has no catch, so exceptions leave this handler once the
        /// finally block has run. Picking the device that is already the source does nothing; for
        /// interface types == compares references.
        /// </summary>
        private void MoveTo_Handler(object sender, EventArgs e)
        {
            try
            {

                IDevice moveToDevice = ((ToolStripMenuItem)sender).Tag as IDevice;
                IDevice moveFromDevice = ucDirectoryTree.SelectedDevice;

                if (this.ActiveFilesList == null) { return; }

                if (moveToDevice == moveFromDevice) { return; }

                List<DortatroFile> filesToTransfer = this.ActiveFilesList.SelectedFiles;

                if (filesToTransfer.Count == 1)
                {
                    DortatroFileMgmt.IsSingleFileOperation = true;
                }
                else if (filesToTransfer.Count > 1)
                {
                    DortatroFileMgmt.IsSingleFileOperation = false;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.Text_App_NoFilesSelectedMsg,
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;

                DortatroFileMgmt.StartTransaction();

                if (moveToDevice.IsDortatroDevice)
                {
                    this.MoveToDevice(moveToDevice, filesToTransfer, false);
                }
                else if (moveFromDevice != null)
                {
                    // Unlike the copy handler, this branch derives the PC folder from the source
                    // device picked in the tree.
                    this.MoveToFolder(GetPCDataFolder(moveFromDevice), filesToTransfer, false);
                }
                else
                {
                    return;
                }

                // The result of EndTransaction decides the selection fix-up below. The finally
                // block calls EndTransaction a second time on this path.
                bool doneWithCommit = DortatroFileMgmt.EndTransaction();
                // Uncommitted move operation, set selection to previous index.
                if (!doneWithCommit)
                {
                    // The first selected index is read before anything is deselected. Example: if
                    // the selection started at index 3, item 2 is selected afterwards; if it
                    // started at 0, nothing ends up selected.
                    int indexOfLastSelection = this.ActiveFilesList.SelectedIndices[0];
                    // de-select all so that PrevIndex can be Selected

                    foreach (DortatroFile file in this.ActiveFilesList.SelectedFiles)
                    {
                        this.ActiveFilesList.DeSelectFile(file);
                    }

                    // Select Prev
                    if (indexOfLastSelection >= 1)
                    {
                        this.ActiveFilesList.SelectFile(this.ActiveFilesList[indexOfLastSelection - 1]);
                    }

                }

            }
            finally
            {
                DortatroFileMgmt.EndTransaction();

                this.RefreshFilesLists();

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Maps a device to its folder on the PC. The display name is first cut down to a base
        /// name. "DiskDrive" (case-sensitive) uses the device's own DataFolderPath. A name found in
        /// DeviceSettings (case-insensitive) becomes the application data folder combined with the
        /// folder path from ucDefaultFolderUserCtrl. Any other name falls back to the application
        /// data folder itself.
        /// </summary>
        private string GetPCDataFolder(IDevice attachedDevice)
        {
            string taltanorDataFolder = CommonResources.ApplicationDataFolder;
            string deviceName = attachedDevice.Name;

            // Logic below for 'DiskDrive(dir)' device
            if (deviceName.Contains("<") && deviceName.Contains(">"))
            {
                // Remove takes a start index and a count. Here the count is the index of '>' plus
                // 2, so the bracket part and the one character after it are cut only when '<' is
                // at index 0. Example: "<C> DiskDrive" gives start 0 and count 2+2=4, which leaves
                // "DiskDrive".
                deviceName = deviceName.Remove(deviceName.IndexOf('<'), deviceName.IndexOf('>') + 2);
            }

            // Logic below for 'DVR(TM)' device
            if (deviceName.Contains("(TM)"))
            {
                // Everything from "(TM)" to the end of the name is dropped, so "DVR(TM)" gives
                // "DVR".
                deviceName = deviceName.Remove(deviceName.IndexOf("(TM)"));
            }

            Device[] devices = DeviceSettings.Settings.Devices;

            string pcDataFolder = taltanorDataFolder;

            if (deviceName.Equals("DiskDrive"))
            {
                pcDataFolder = attachedDevice.DataFolderPath;
            }
            else
            {
                // Only the first settings entry with a matching name is used. If no entry matches,
                // pcDataFolder keeps the data folder it was given above.
                foreach (Device device in devices)
                {
                    if (device.name.Equals(deviceName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Path.Combine returns its second argument unchanged when that argument is
                        // a rooted path.
                        pcDataFolder = Path.Combine(taltanorDataFolder, ucDefaultFolderUserCtrl.GetDeviceFolderPath(deviceName));
                        break;
                    }
                }
            }

            return pcDataFolder;
        }

        /// <summary>
        /// Opens a file only when exactly one is selected. Zero files and several files both show
        /// the same message.
        /// </summary>
        private void OpenSelectedFile()
        {
            if (this.ActiveFilesList == null) { return; }

            if (this.ActiveFilesList.SelectedFiles.Count != 1)  // Open File only with single selection
            {
                MessageBox.Show(Properties.Resources.Text_App_NoFilesMultipleFilesMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            DortatroFile dortatroFile = this.ActiveFilesList.SelectedFiles[0];
            if (dortatroFile != null)
            {
                this.OpenFile(dortatroFile);
            }
        }

        /// <summary>
        /// Codes files skip the viewer services. For any other file, services are tried in the
        /// order of m_fileViewerServices, and the first one listing the file's extension wins. With
        /// no match, an unsupported-type message is shown and nothing opens.
        /// </summary>
        private void OpenFile(DortatroFile file)
        {
            IFileViewerService viewerService = null;

            if (file.Type == DortatroFileType.Codes)
            {
                OpenDortatroCodesFile(file);
                return;
            }

            foreach (IFileViewerService service in m_fileViewerServices)
            {
                bool fileExistsInList = false;

                foreach (string s in service.SupportedFileExtensions)
                {
                    string filterExtension = s;

                    // A leading dot is removed before comparing, so ".txt" becomes "TXT". That
                    // matches only a FileExtension kept without its dot, such as "txt"; the
                    // compare ignores case.
                    if (filterExtension.StartsWith("."))
                    {
                        filterExtension = filterExtension.Remove(0, 1);
                    }

                    filterExtension = filterExtension.ToUpper();

                    if (string.Compare(filterExtension, file.FileExtension, true) == 0)
                    {
                        fileExistsInList = true;
                        break;
                    }
                }

                if (fileExistsInList)
                {
                    viewerService = service;
                    break;
                }
            }

            if (viewerService == null)
            {
                MessageBox.Show(Properties.Resources.Text_App_FileTypeUnsupportedMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Any exception thrown by ShowFile is swallowed into one generic load-failed message.
            // this.Cursor changes only this control's cursor.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                viewerService.ShowFile(file.FullPathName);

            }
            catch
            {
                MessageBox.Show(Properties.Resources.Text_App_FileLoadFailedMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Starts the external codes viewer for the file. Arguments are passed by position: the
        /// file path, the print-header flag as text, then eleven shop fields in a fixed order, 13
        /// in all. A null or empty field still appears as "", so the fields after it keep their
        /// positions.
        /// </summary>
        private static void OpenDortatroCodesFile(DortatroFile file)
        {
            try
            {
                string[] parameters = new string[]
				{
					file.FullPathName,
					ApplicationPreferences.Preferences.PrintShopHeader.ToString(),
					ApplicationPreferences.Preferences.ShopName,
					ApplicationPreferences.Preferences.ShopAddress1,    
					ApplicationPreferences.Preferences.ShopAddress2, 
					ApplicationPreferences.Preferences.ShopCity, 
					ApplicationPreferences.Preferences.ShopStateProvince,  
					ApplicationPreferences.Preferences.ShopZipPostalCode,    
					ApplicationPreferences.Preferences.ShopPhone1,
					ApplicationPreferences.Preferences.ShopPhone2,
					ApplicationPreferences.Preferences.ShopMessage1,
					ApplicationPreferences.Preferences.ShopMessage2, 
					ApplicationPreferences.Preferences.ShopMessage3
				};

                StringBuilder args = new StringBuilder();
                for (int i = 0; i < parameters.Length; i++)
                {
                    // Each value is escaped and then wrapped in double quotes with a space after
                    // it, so the argument string ends with a trailing space.
                    args.Append(String.Format("\"{0}\" ", EscapeArgument(parameters[i])));
                }

                // The executable path is resolved against Environment.CurrentDirectory, which is
                // the process's working directory and can differ from the folder holding the
                // program.
                ProcessStartInfo startInfo = new ProcessStartInfo()
                {
                    CreateNoWindow = true,
                    UseShellExecute = true,
                    FileName = Path.Combine(Environment.CurrentDirectory, Properties.Settings.Default.CodesViewerExePath),
                    WindowStyle = ProcessWindowStyle.Normal,
                    Arguments = args.ToString()
                };

                // The Process handle is disposed right away, without waiting for the viewer to
                // exit. Process.Start can return null when shell execute reuses a process, and
                // using accepts null.
                using (Process exeProcess = Process.Start(startInfo))
                {
                }
            }
            catch (Exception ex)
            {
                // A missing executable is recognised only by this message text; any other failure
                // logs the exception message instead. Both cases then show the same message box.
                if (ex.Message.Contains("The system cannot find the file specified"))
                {
                    Logger.WriteLine("ERROR: cannot find the Dortatro Codes Viewer application.");
                }
                else
                {
                    Logger.WriteLine(String.Format("ERROR while opening the codes file: {0}", ex.Message));
                }
                MessageBox.Show(Properties.Resources.Text_App_FileLoadFailedMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Escapes a value for the usual Windows rules for splitting a quoted command line.
        /// Backslashes stay literal unless a quote follows them. Before a quote they are doubled
        /// and one more is added to escape the quote. Trailing backslashes are doubled because the
        /// caller appends a closing quote. Examples: say "hi" becomes say \"hi\", a\" becomes
        /// a\\\", and C:\dir\ becomes C:\dir\\. Null or empty input returns an empty string.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            if (string.IsNullOrEmpty(value)) { return string.Empty; }

            StringBuilder escaped = new StringBuilder();
            int backslashes = 0;

            foreach (char c in value)
            {
                // Backslashes are only counted here. How many to write depends on the character
                // that follows them.
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (c == '"')
                {
                    escaped.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    escaped.Append('\\', backslashes);
                }

                escaped.Append(c);
                backslashes = 0;
            }

            // Backslashes left at the end are doubled, so the caller's closing quote still ends
            // the argument. Example: one trailing backslash is written as two.
            escaped.Append('\\', backslashes * 2);

            return escaped.ToString();
        }

        #region Context Menu for Data List - events

        /// <summary>
        /// Context-menu items of the data list that forward to the shared email, delete and refresh
        /// actions.
        /// </summary>
        private void emailToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.EmailSelectedFile();
        }

        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.DeleteSelectedFiles();
        }

        private void refreshToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.RefreshAllControls();
        }

        #endregion

        #region CopyTo Scenario
        /// <summary>
        /// Copy and cut differ only in the key placed before the colon.
        /// pasteToolStripMenuItem1_Click reads that key back to choose between copy and move.
        /// </summary>
        private void copyToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.CopyToClipboard(Glossary.ClipboardCopyKey + ":");
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CopyToClipboard(Glossary.ClipboardCutKey + ":");
        }

        /// <summary>
        /// Builds the clipboard text as key, colon, then each selected path followed by
        /// Path.PathSeparator, with the last separator trimmed. Example with two files:
        /// key:C:\a.dat;C:\b.dat on Windows. Does nothing when no list is active or nothing is
        /// selected.
        /// </summary>
        private void CopyToClipboard(string key)
        {
            if (this.ActiveFilesList == null || this.ActiveFilesList.SelectedFiles.Count < 1) { return; }

            foreach (DortatroFile file in this.ActiveFilesList.SelectedFiles)
            {
                key += file.FullPathName + Path.PathSeparator;
            }

            key = key.TrimEnd(Path.PathSeparator);

            System.Windows.Forms.Clipboard.Clear();
            System.Windows.Forms.Clipboard.SetDataObject(key);
        }

        /// <summary>
        /// Pastes files named in clipboard text written by CopyToClipboard. Clipboard data that is
        /// not text does nothing and shows nothing. Text without the expected key shows a message.
        /// After a successful cut-paste, the files are deleted at their source. The file lists are
        /// refreshed either way, and exceptions are shown in an error box.
        /// </summary>
        private void pasteToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            try
            {
                // Retrieves the IDataObject that   
                // represents the data currently in   
                // the Clipboard; Mono gives none for an empty clipboard, read as empty text.
                IDataObject retrievedData = System.Windows.Forms.Clipboard.GetDataObject() ?? new DataObject(DataFormats.Text, string.Empty);
                if (retrievedData.GetDataPresent(DataFormats.Text))
                {
                    string files = (string)retrievedData.GetData(DataFormats.Text);

                    // The split is limited to two parts, so colons inside paths such as C:\ stay
                    // in the second part. For this to work, the key itself must not contain a
                    // colon.
                    string[] keyToList = files.Split(":".ToCharArray(), 2);

                    if (keyToList.Length < 2 || !keyToList[0].StartsWith(Glossary.ClipboardKey))
                    {
                        MessageBox.Show(Properties.Resources.Text_App_NoValidDortatroFilesMsg,
                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // The clipboard is cleared before pasting, so one copy or cut can be pasted
                    // only once.
                    System.Windows.Forms.Clipboard.Clear();

                    string[] filesList = (keyToList[1]).Split(Path.PathSeparator);

                    List<DortatroFile> dortatroFilesList = new List<DortatroFile>(filesList.Length);

                    foreach (string f in filesList)
                    {
                        dortatroFilesList.Add(new DortatroFile(f));
                    }

                    FileEditOperationType copyPasteOperation;

                    // Only a key equal to ClipboardCutKey (ignoring case) means a move. Any other
                    // key that passed the prefix check is treated as a copy.
                    if (string.Compare(keyToList[0], Glossary.ClipboardCutKey, true) == 0)
                    {
                        copyPasteOperation = FileEditOperationType.CutNPaste;
                    }
                    else
                    {
                        copyPasteOperation = FileEditOperationType.CopyNPaste;
                    }

                    // DoPaste receives the list by ref and may replace it. The delete after a cut
                    // acts on the list DoPaste leaves behind.
                    if (this.DoPaste(ref dortatroFilesList, copyPasteOperation))
                    {
                        if (copyPasteOperation == FileEditOperationType.CutNPaste)
                        {
                            DortatroFileMgmt.DeleteFiles(dortatroFilesList);
                        }
                    }

                    this.RefreshFilesLists();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sets the Edit menu items each time it opens. Paste is enabled when the clipboard text
        /// starts with ClipboardKey. Copy and cut are enabled when at least one file is selected,
        /// and keep their previous state when no list is active. Exceptions are swallowed so the
        /// menu still opens.
        /// </summary>
        private void editToolStripMenuItem1_DropDownOpening(object sender, EventArgs e)
        {
            String copiedText = String.Empty;

            try
            {
                // Assigns the data in the Clipboard, as  
                // retrieved by the GetDataObject method, to  
                // an IDataObject (none from Mono for an empty clipboard).
                IDataObject retrievedData = System.Windows.Forms.Clipboard.GetDataObject() ?? new DataObject(DataFormats.Text, string.Empty);
                // Retrieves the data in the Clipboard in  
                // as Text  
                copiedText = (string)retrievedData.GetData(DataFormats.Text);
                // Checks if text present
                if (copiedText != null && copiedText.StartsWith(Glossary.ClipboardKey))
                {
                    this.pasteToolStripMenuItem1.Enabled = true;
                }
                else
                {
                    this.pasteToolStripMenuItem1.Enabled = false;
                }

                if (this.ActiveFilesList != null)
                {
                    if (this.ActiveFilesList.SelectedFiles.Count < 1)
                    {
                        copyToolStripMenuItem1.Enabled = false;
                        cutToolStripMenuItem.Enabled = false;
                    }
                    else
                    {
                        copyToolStripMenuItem1.Enabled = true;
                        cutToolStripMenuItem.Enabled = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Both ETHOS backup and restore only show a feature-not-available message.
        /// </summary>
        private void backupETHOSToolStripMenuItem9_Click(object sender, EventArgs e)
        {
            MessageBox.Show(Properties.Resources.Text_App_FeatureNotAvailMsg,
                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void restoreETHOSToolStripMenuItem10_Click(object sender, EventArgs e)
        {
            MessageBox.Show(Properties.Resources.Text_App_FeatureNotAvailMsg,
                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Prints a screenshot of this control. The bitmap is sized to the control's bounds and
        /// filled from the screen, starting at the control's top-left corner in screen coordinates.
        /// </summary>
        private void screenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            TALTANOR.Common.Print print = new TALTANOR.Common.Print();
            using (Bitmap printBitmap = new Bitmap(this.Bounds.Width, this.Bounds.Height))
            {
                using (Graphics printGraphics = Graphics.FromImage(printBitmap))
                {
                    // Captures the screen pixels where this control is shown. Windows covering
                    // that area are captured too.
                    printGraphics.CopyFromScreen(this.PointToScreen(Point.Empty), Point.Empty, printBitmap.Size);
                }
                // The bitmap is disposed as soon as PrintImage returns.
                print.PrintImage(printBitmap);
            }
        }

        /// <summary>
        /// Reads the selection from ucFilesListDortatroFiles directly, not from ActiveFilesList.
        /// With zero files selected everything is off. With one file everything is on. With several
        /// files, Load and Edit are off and the rest stay on.
        /// </summary>
        private void m_DataListView_ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Disable all when nothing is selected
            if (ucFilesListDortatroFiles.SelectedFiles.Count < 1)
            {
                m_contextDL_LoadFile.Enabled = false;
                m_contextDL_EmailFile.Enabled = false;
                m_contextDL_DeleteFile.Enabled = false;
                m_contextDL_CopyTo.Enabled = false;
                m_contextDL_MoveTo.Enabled = false;
                m_contextDL_Edit.Enabled = false;
            }
            // Enable Load and Edit since selection is 1
            else if (ucFilesListDortatroFiles.SelectedFiles.Count == 1)
            {
                m_contextDL_LoadFile.Enabled = true;
                m_contextDL_EmailFile.Enabled = true;
                m_contextDL_DeleteFile.Enabled = true;
                m_contextDL_CopyTo.Enabled = true;
                m_contextDL_MoveTo.Enabled = true;
                m_contextDL_Edit.Enabled = true;
            }
            else
            {
                m_contextDL_LoadFile.Enabled = false;
                m_contextDL_EmailFile.Enabled = true;
                m_contextDL_DeleteFile.Enabled = true;
                m_contextDL_CopyTo.Enabled = true;
                m_contextDL_MoveTo.Enabled = true;
                m_contextDL_Edit.Enabled = false;
            }
        }

        /// <summary>
        /// Same rule for the presets list, which has no Load item: Edit needs exactly one file, and
        /// the other items need at least one.
        /// </summary>
        private void m_PresetsListView_ContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Disable all when nothing is selected
            if (ucFilesListPresets.SelectedFiles.Count < 1)
            {
                m_contextPre_EmailFile.Enabled = false;
                m_contextPre_DeleteFile.Enabled = false;
                m_contextPre_CopyTo.Enabled = false;
                m_contextPre_MoveTo.Enabled = false;
                m_contextPre_Edit.Enabled = false;
            }
            // Enable Edit since selection is 1
            else if (ucFilesListPresets.SelectedFiles.Count == 1)
            {
                m_contextPre_EmailFile.Enabled = true;
                m_contextPre_DeleteFile.Enabled = true;
                m_contextPre_CopyTo.Enabled = true;
                m_contextPre_MoveTo.Enabled = true;
                m_contextPre_Edit.Enabled = true;
            }
            else
            {
                m_contextPre_EmailFile.Enabled = true;
                m_contextPre_DeleteFile.Enabled = true;
                m_contextPre_CopyTo.Enabled = true;
                m_contextPre_MoveTo.Enabled = true;
                m_contextPre_Edit.Enabled = false;
            }
        }

        private void m_contextMenu_LoadFile_Click(object sender, EventArgs e)
        {
            this.OpenSelectedFile();
        }

        private void m_contextMenu_EmailFile_Click(object sender, EventArgs e)
        {
            this.EmailSelectedFile();
        }

        private void m_contextMenu_DeleteFile_Click(object sender, EventArgs e)
        {
            this.DeleteSelectedFiles();
        }

        private void m_contextMenu_EditFile_Click(object sender, EventArgs e)
        {
            this.EditSelectedFile();
        }

        /// <summary>
        /// The highlighted directory and its device take priority over the tree selection. The
        /// highlight is cleared afterwards even if nothing was created.
        /// </summary>
        private void createNewFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DirectoryInfo info;
            IDevice device = null;
            if (this.ucDirectoryTree.HighlightedDirectory != null)
            {
                info = this.ucDirectoryTree.HighlightedDirectory;
                device = this.ucDirectoryTree.HighlightedDirectoryDevice;
            }
            else
            {
                info = this.ucDirectoryTree.SelectedPath;
                device = this.ucDirectoryTree.SelectedDevice;
            }
            this.CreateNewFolder(device, info);
            this.ucDirectoryTree.ClearHighlightedDirectory();
        }

        private void renameFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DirectoryInfo info;
            IDevice device = null;
            if (this.ucDirectoryTree.HighlightedDirectory != null)
            {
                info = this.ucDirectoryTree.HighlightedDirectory;
                device = this.ucDirectoryTree.HighlightedDirectoryDevice;
            }
            else
            {
                info = this.ucDirectoryTree.SelectedPath;
                device = this.ucDirectoryTree.SelectedDevice;
            }
            this.RenameFolder(device, info);
            this.ucDirectoryTree.ClearHighlightedDirectory();
        }

        /// <summary>
        /// Folders on Dortatro devices and drive roots cannot be renamed. Without a device nothing
        /// happens.
        /// </summary>
        private void RenameFolder(IDevice device, DirectoryInfo directory)
        {
            // A null device returns before anything else, so a null directory is never used.
            if (device == null) { return; }

            if (device.IsDortatroDevice)
            {
                MessageBox.Show(Properties.Resources.Text_App_FolderModifyDortatroMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // A drive root such as C:\ has the same FullName as its Root, which is how roots are
            // detected here.
            if (directory.FullName == directory.Root.FullName)
            {
                MessageBox.Show(string.Format(Properties.Resources.Text_App_CannotRenameRoot, Application.ProductName), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string newFolderName = string.Empty;

            // The dialog result is not checked. Closing the dialog leaves the prefilled current
            // name, which is then passed to RenameDirectory. Only a cleared text box stops at the
            // empty check below.
            NewFolderDialog dlg = new NewFolderDialog();
            dlg.Text = Properties.Resources.Text_Dialog_RenameFolder;
            dlg.m_newFolderName.Text = directory.Name;
            dlg.ShowDialog();

            newFolderName = dlg.m_newFolderName.Text;

            if (newFolderName == string.Empty)
            {
                return;
            }

            try
            {
                // The tree is rebuilt and repositioned only when RenameDirectory reports success.
                // The finally block clears the highlight on every path through this try.
                if (DortatroFileMgmt.RenameDirectory(directory, newFolderName))
                {
                    this.RepopulateDirectoryTree();

                    this.ucDirectoryTree.SetTreeToDir(directory);
                }
            }
            finally
            {
                this.ucDirectoryTree.ClearHighlightedDirectory();
            }
        }

        /// <summary>
        /// Same source choice as the create and rename handlers: the highlight if there is one,
        /// else the selection. The highlight is cleared after DeleteFolder returns.
        /// </summary>
        private void deleteFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DirectoryInfo info;
            IDevice device = null;
            if (this.ucDirectoryTree.HighlightedDirectory != null)
            {
                info = this.ucDirectoryTree.HighlightedDirectory;
                device = this.ucDirectoryTree.HighlightedDirectoryDevice;
            }
            else
            {
                info = this.ucDirectoryTree.SelectedPath;
                device = this.ucDirectoryTree.SelectedDevice;
            }
            this.DeleteFolder(device, info);
            this.ucDirectoryTree.ClearHighlightedDirectory();
        }

        /// <summary>
        /// Lets the user pick a new application data folder. Cancelling changes nothing. Picking
        /// the same path shows a message. The comparison is an exact string match, so a path that
        /// differs only in case or in a trailing separator counts as new.
        /// </summary>
        private void changeDefaultFolderPathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string newFolder = string.Empty;
            string defaultDataFolderPath = CommonResources.ApplicationDataFolder;

            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = Properties.Resources.Text_App_TALTANORDataFolderDlgMsg;
            dlg.SelectedPath = defaultDataFolderPath;

            DialogResult result = dlg.ShowDialog();

            if (result == DialogResult.OK)
            {
                newFolder = dlg.SelectedPath;

                if (newFolder == defaultDataFolderPath)
                {
                    MessageBox.Show(Properties.Resources.Text_App_DefPathUnchangeMsg,
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return;
                }

                // The new folder is stored before ucDefaultFolderUserCtrl is refreshed, so the
                // refresh sees the new path.
                CommonResources.ApplicationDataFolder = newFolder;

                ucDefaultFolderUserCtrl.Refresh();
            }
        }

        private void tsbRefreshFolderList_Click(object sender, EventArgs e)
        {
            this.RepopulateDirectoryTree();
        }

        /// <summary>
        /// Toolbar folder buttons always use the tree selection; they ignore the highlighted
        /// directory and leave it as it is.
        /// </summary>
        private void tsbCreateNewFolder_Click(object sender, System.EventArgs e)
        {
            DirectoryInfo info = this.ucDirectoryTree.SelectedPath;
            IDevice device = this.ucDirectoryTree.SelectedDevice;
            this.CreateNewFolder(device, info);
        }

        private void tsbDeleteFolder_Click(object sender, System.EventArgs e)
        {
            DirectoryInfo info = this.ucDirectoryTree.SelectedPath;
            IDevice device = this.ucDirectoryTree.SelectedDevice;
            this.DeleteFolder(device, info);
        }

        private void tsbRenameFolder_Click(object sender, System.EventArgs e)
        {
            DirectoryInfo info = this.ucDirectoryTree.SelectedPath;
            IDevice device = this.ucDirectoryTree.SelectedDevice;
            this.RenameFolder(device, info);
        }

        private void toolStripBtn_EmailFile_Click(object sender, EventArgs e)
        {
            this.EmailSelectedFile();
        }

        /// <summary>
        /// Opens a mail dialog with every selected file attached by its full path. The body is the
        /// message text, five line breaks, a line of underscores with two newlines, and then the
        /// footer.
        /// </summary>
        private void EmailSelectedFile()
        {
            if (this.ActiveFilesList == null) { return; }

            this.Cursor = Cursors.WaitCursor;

            String textForLogoText = "_________________________________" + Environment.NewLine + Environment.NewLine;

            MAPIMailMessage mail = new MAPIMailMessage("",
                                Properties.Resources.Text_App_TALTANOREmailMsg3 + "\n\n\n\n\n" +
                                textForLogoText +
                                Properties.Resources.Text_App_TALTANOREmailFooterMsg);
            // The early return for an empty selection still runs the finally block, so the cursor
            // is reset.
            try
            {
                if (this.ActiveFilesList.SelectedFiles.Count < 1)
                {
                    MessageBox.Show(Properties.Resources.Text_App_NoFilesSelectedMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                foreach (DortatroFile file in this.ActiveFilesList.SelectedFiles)
                {
                    mail.Files.Add(file.FullPathName);
                }

                mail.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void toolStripBtn_FileOpen_Click(object sender, EventArgs e)
        {
            this.OpenSelectedFile();
        }

        private void m_toolStripBtn_DeleteFile_Click(object sender, EventArgs e)
        {
            this.DeleteSelectedFiles();
        }
    }
}
