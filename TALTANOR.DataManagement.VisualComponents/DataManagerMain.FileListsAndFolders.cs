/*
 * Handles the file and folder commands of the main data-management control: deleting, editing and
 * renaming files, creating and deleting folders, drag-and-drop onto the directory tree, and the
 * System Info and Presets tabs. A change of selection in the directory tree drives
 * RefreshFilesLists, which refills both file lists from the selected device and path and then
 * restores the earlier selection. A change of selection in a file list drives the SetFor* methods,
 * which enable or disable menu and toolbar items and update the preview pane and additional info.
 * ActiveFilesList, derived from the selected tab, is the state most methods share; it is null on
 * any tab that is not a file list, so callers check it first. Operations that change a file on
 * disk first free the preview pane.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using TALTANOR.DataManagement.VisualComponents.Properties;
using System.Windows.Forms;
using TALTANOR.DeviceManagement.Interface;
using TALTANOR.Common;
using TALTANOR.DeviceManagement;

namespace TALTANOR.DataManagement.VisualComponents
{
    public partial class DataManagerMain : UserControl
    {
        /// <summary>
        /// Builds a confirmation message listing each selected file's full name, and deletes the
        /// files only on Yes. The finally block also runs for the early return on No, so the lists
        /// are refilled and the cursor is reset whether or not anything was deleted. Any exception
        /// is shown in a message box rather than passed on.
        /// </summary>
        private void DeleteSelectedFiles()
        {
            if (ActiveFilesList == null)
            {
                return;
            }

            int selectedFilesCount = ActiveFilesList.SelectedFiles.Count;
            if (selectedFilesCount == 0)
            {
                MessageBox.Show(Resources.Text_App_NoFilesSelectedMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                string confirmMsg = "";
                IDevice selectedDevice = ucDirectoryTree.SelectedDevice;
                string confirmCaption = "";
                // The files are collected into their own list before the deselection loop below,
                // so DeleteFiles gets exactly the set the user confirmed.
                List<DortatroFile> toDeleteFiles = new List<DortatroFile>();

                // The dialog caption is the device name for a Dortatro device and the product name
                // for any other device.
                if (selectedDevice.IsDortatroDevice)
                {
                    confirmCaption = selectedDevice.Name;
                }
                else
                {
                    confirmCaption = Application.ProductName;
                }
                string toDeleteFileNames = string.Empty;

                foreach (DortatroFile file in ActiveFilesList.SelectedFiles)
                {
                    toDeleteFiles.Add(file);
                    toDeleteFileNames += Environment.NewLine + file.FullFileName;
                }
                confirmMsg = Resources.Text_App_ConfirmDeleteFilesMsg + Environment.NewLine + toDeleteFileNames;
                DialogResult dlgResult = MessageBox.Show(confirmMsg, confirmCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dlgResult != DialogResult.Yes)
                {
                    return;
                }
                
                // At least one index exists here because a count of zero returned earlier; only
                // the first selected index is kept.
                int currSelectedIndex = ActiveFilesList.SelectedIndices[0];
                FreePreviewPane();
                
                foreach (DortatroFile file in ActiveFilesList.SelectedFiles)
                {
                    ActiveFilesList.DeSelectFile(file);
                }

                // Moves the selection to the item just above the first selected one. For example,
                // if index 3 was the first selected, item 2 is selected; if index 0 was, nothing
                // is selected.
                if (currSelectedIndex >= 1)
                {
                    ActiveFilesList.SelectFile(ActiveFilesList[currSelectedIndex - 1]);
                }

                // The wait cursor is put back to the default in the finally block, even if
                // DeleteFiles throws.
                this.Cursor = Cursors.WaitCursor;

                DortatroFileMgmt.DeleteFiles(toDeleteFiles);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                RefreshFilesLists();
                this.Cursor = Cursors.Default;
            }

        }

		private void m_toolStripBtn_EditFile_Click(object sender, EventArgs e)
		{
			EditSelectedFile();
		}

		/// <summary>
		/// Works only when exactly one file is selected; any other count shows a message and
		/// returns. Exceptions from reading the header or from either dialog are caught here and
		/// shown in a message box.
		/// </summary>
		private void EditSelectedFile()
		{

			FilesListBase filesList = ActiveFilesList;
			if (filesList == null)
			{
				return;
			}

			int selectedFilesCount = filesList.SelectedFiles.Count;
			if (selectedFilesCount != 1)
			{
				MessageBox.Show(Resources.Text_App_NoFilesMultipleFilesMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			DortatroFile currentFile = filesList.SelectedFiles[0];
            try
            {
                IHeaderInfo currentHeaderInfo = null;
                if (currentFile.ContainsHeaderInfo)
                {
                    currentHeaderInfo = currentFile.GetHeaderInfo();
                }

                // The ContainsHeaderInfo test comes first so a file without a header never reaches
                // GetType on a null value. GetType is compared exactly, so a subclass of
                // ModisHeaderInfo goes to the plain rename dialog.
                if (currentFile.ContainsHeaderInfo && currentHeaderInfo.GetType() == typeof(ModisHeaderInfo))
                {
                    InvokeEditLabscopeFileDialog(currentFile, currentHeaderInfo);
                }
                else
                {
                    InvokeRenameFileDialog(currentFile);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

		/// <summary>
		/// Fills the dialog's year, make, component and condition boxes and its name box from the
		/// file, then writes the chosen values back as the header and renames the file if the name
		/// was changed. The lists are refilled and the file is reselected if either the header save
		/// or the rename succeeded.
		/// </summary>
		private void InvokeEditLabscopeFileDialog(DortatroFile file, IHeaderInfo currentHeaderInfo)
		{
			string renamedFileName = string.Empty;
			bool refreshFileLists = false;

			EditLabscopeFileDialog editDialog = new EditLabscopeFileDialog();
			editDialog.Text += " '" + file.FullFileName + "'";

			// FindStringExact returns -1 when no item matches, and setting SelectedIndex to -1
			// leaves the box empty. A header value missing from the box's items therefore shows as
			// blank, and a year of 0 or less is treated as unset. For example, year 2005 selects
			// the item "2005" if one exists.
			int itemSelectedIndex = 0;
			if (currentHeaderInfo.Year > 0)
			{
				itemSelectedIndex = editDialog.m_YearComboBox.FindStringExact(currentHeaderInfo.Year.ToString());
			}
			else
			{
				itemSelectedIndex = -1;
			}
			editDialog.m_YearComboBox.SelectedIndex = itemSelectedIndex;

			if (currentHeaderInfo.Make != string.Empty)
			{
				itemSelectedIndex = editDialog.m_MakeComboBox.FindStringExact(currentHeaderInfo.Make);
			}
			else
			{
				itemSelectedIndex = -1;
			}
			editDialog.m_MakeComboBox.SelectedIndex = itemSelectedIndex;

			if (currentHeaderInfo.TestSensor != string.Empty)
			{
				itemSelectedIndex = editDialog.m_ComponentComboBox.FindStringExact(currentHeaderInfo.TestSensor);
			}
			else
			{
				itemSelectedIndex = -1;
			}
			editDialog.m_ComponentComboBox.SelectedIndex = itemSelectedIndex;

			if (currentHeaderInfo.TestConditionResult != string.Empty)
			{
				itemSelectedIndex = editDialog.m_Condition_ComboBox.FindStringExact(currentHeaderInfo.TestConditionResult);
			}
			else
			{
				itemSelectedIndex = -1;
			}
			editDialog.m_Condition_ComboBox.SelectedIndex = itemSelectedIndex;

			editDialog.m_fileNameTextBox.Text = file.Name;

			DialogResult dlgResult = editDialog.ShowDialog();

			// Only Cancel aborts; any other dialog result goes on to save.
			if (dlgResult == DialogResult.Cancel)
			{
				return;
			}

			// These are the values written for any box left without a selection: -1 for the year
			// and an empty string for the text fields.
			int year = -1;
			string make = string.Empty;
			string sensor = string.Empty;
			string condition = string.Empty;
			
			if ((editDialog.m_YearComboBox.SelectedItem != null) )
			{
				// int.Parse throws a FormatException if the selected year item is not a whole
				// number; EditSelectedFile catches it and shows the message.
				year = int.Parse(editDialog.m_YearComboBox.SelectedItem.ToString());
			}
			if ((editDialog.m_MakeComboBox.SelectedItem != null))
			{
				make = editDialog.m_MakeComboBox.SelectedItem.ToString();
			}
			if ((editDialog.m_ComponentComboBox.SelectedItem != null))
			{
				sensor = editDialog.m_ComponentComboBox.SelectedItem.ToString();
			}
			if ((editDialog.m_Condition_ComboBox.SelectedItem != null))
			{
				condition = editDialog.m_Condition_ComboBox.SelectedItem.ToString();
			}

			renamedFileName = editDialog.m_fileNameTextBox.Text;

			// The third header field is always written as an empty string.
			bool fileUpdateOK = file.SetHeaderInfo(year, make, string.Empty, sensor, condition);

			// A failed header save shows an error but does not stop the rename step that follows.
			if (!fileUpdateOK)
			{
				MessageBox.Show(Resources.Text_App_FileSaveErrorMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				refreshFileLists = true;
			}

			if (renamedFileName != file.Name)
			{
				// The preview pane is freed only when its Tag is this same file object.
				if (m_previewPane.Tag == file)
				{
					FreePreviewPane();
				}
				if (DortatroFileMgmt.RenameFile(file, renamedFileName))
				{
					refreshFileLists = true;
				}
			}

			if (refreshFileLists)
			{
				RefreshFilesLists();
				ActiveFilesList.SelectFile(file);
			}
		}

		/// <summary>
		/// The name box starts with the current name. An unchanged name shows a message and does
		/// not rename. Otherwise the preview pane is freed, the file is renamed, and on success the
		/// lists are refilled and the renamed file is selected again if a file list is active.
		/// </summary>
		private void InvokeRenameFileDialog(DortatroFile file)
		{
			string renamedFileName = string.Empty;

			RenameDialog renameFrm = new RenameDialog();
			renameFrm.Text += " '" + file.Name + "'";
			renameFrm.m_NewFileName.Text = file.Name;

			DialogResult dlgResult = renameFrm.ShowDialog();

			if (dlgResult == DialogResult.Cancel)
			{
				return;
			}

			renamedFileName = renameFrm.m_NewFileName.Text;

			if (renamedFileName == file.Name)
			{
				MessageBox.Show(Resources.Text_App_FileNameUnchangeMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			FreePreviewPane();
			
			if(DortatroFileMgmt.RenameFile(file, renamedFileName))
			{
				RefreshFilesLists();
				if (ActiveFilesList != null)
				{
					ActiveFilesList.SelectFile(file);
				}
			}
		}

		private void toolStripButton_Exit_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}

		private void RefreshDirectoryTree()
		{
			ucDirectoryTree.Refresh();
		}

		/// <summary>
		/// Records the selected folder and device, clears the tree, has the device watcher
		/// repopulate it, and then tries to return to the earlier place. If the earlier device is
		/// no longer ready, it goes to the drive root of the LastFolderBrowsed setting instead; for
		/// example, "D:\Data\Runs" gives "D:\".
		/// </summary>
		private void RepopulateDirectoryTree()
		{
			Cursor.Current = Cursors.WaitCursor;

			string prevFullPath = null;
			IDevice prevDevice = null;

			// The device is recorded only when a path is selected, so with no earlier path nothing
			// is restored.
			if (ucDirectoryTree.SelectedPath != null)
			{
				prevFullPath = ucDirectoryTree.SelectedPath.FullName;
				prevDevice = ucDirectoryTree.SelectedDevice;
			}

			ucDirectoryTree.Clear();
			// The current device is cleared together with the tree, so no stale device stays in
			// use until a new selection sets it.
			CurrentlySelectedIDevice = null;

			if (m_deviceWatcher != null)
			{
				m_deviceWatcher.RePopulate();
			}

			ucDirectoryTree.Refresh();

			if (prevDevice != null && ! prevDevice.IsReady)
			{
				string userLastFolderPath = Settings.Default.LastFolderBrowsed;
				string userLastFolderRoot =  Path.GetPathRoot(userLastFolderPath);
				ucDirectoryTree.SetTreeToDir(userLastFolderRoot);
			}
			else if (! string.IsNullOrEmpty(prevFullPath))
			{
				ucDirectoryTree.SetTreeToDir(prevFullPath);
			}
			
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Does nothing for a null device and refuses Dortatro devices. The dialog result is not
		/// checked; an empty name is what cancels. The highlight is cleared in the finally block on
		/// every path.
		/// </summary>
		private void CreateNewFolder(IDevice device, DirectoryInfo directory)
		{
			if (device == null)
			{
				return;
			}

			if (device.IsDortatroDevice)
			{
				MessageBox.Show(Resources.Text_App_FolderCreateDortatroMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			string attachPath = directory.FullName;
			string newFolderName = "";

			string pathCreated = "";

			NewFolderDialog newFolderFrm = new NewFolderDialog();
			newFolderFrm.Text = Resources.Text_Dialog_CreateNewFolder;
			newFolderFrm.ShowDialog();
			
			try
			{
				newFolderName = newFolderFrm.m_newFolderName.Text;

				if (newFolderName == string.Empty)
				{
					return;
				}

				// For example, attach path "C:\Data" and name "Run1" give "C:\Data\Run1".
				pathCreated = Path.Combine(attachPath, newFolderName);
			
				if (DortatroFileMgmt.CreateNewDirectory(pathCreated))
				{
					ucDirectoryTree.Refresh();
				}
			}
			finally
			{
				ucDirectoryTree.ClearHighlightedDirectory();
			}

			// This line is reached only when a name was entered, and it runs whether or not
			// CreateNewDirectory returned true.
			ucDirectoryTree.SetTreeToDir(pathCreated);
		}

		/// <summary>
		/// Refuses a null device, a Dortatro device and a drive root, then asks for confirmation.
		/// On a successful delete the tree is refreshed and rebuilt. The highlight is cleared in
		/// the finally block once the delete is attempted.
		/// </summary>
		private void DeleteFolder(IDevice device, DirectoryInfo directory)
		{
			if (device == null)
			{
				return;
			}

			if (device.IsDortatroDevice)
			{
				MessageBox.Show(Resources.Text_App_FolderModifyDortatroMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			
			// A directory is a root when its full name equals its root's full name; for example,
			// "C:\" matches, but "C:\Data" does not.
			if (directory.FullName == directory.Root.FullName)
			{
				MessageBox.Show(string.Format(Resources.Text_App_CannotDeleteRoot, Application.ProductName), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			string confirmMsg = string.Format(Resources.Text_App_ConfirmDeleteFolderMsg, directory.FullName);

			if (MessageBox.Show(confirmMsg, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
			{
				return;
			}

			try
			{
				if (DortatroFileMgmt.DeleteDirectory(directory))
				{
					ucDirectoryTree.Refresh();
					RepopulateDirectoryTree();
				}
			}
			finally
			{
				ucDirectoryTree.ClearHighlightedDirectory();
			}
		}

		public void refreshFolderListToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The highlight is cleared after the rebuild because the repopulation itself does not
			// clear it.
			RepopulateDirectoryTree();
			ucDirectoryTree.ClearHighlightedDirectory();
		}

		/// <summary>
		/// Saves the pending notes of a single selected file that has unsaved changes before the
		/// tree selection changes, because the change refills the file lists.
		/// </summary>
		private void ucDirectoryTree_BeforeSelect(object sender, CancelEventArgs e)
		{
			if (    ActiveFilesList != null
				 && ActiveFilesList.SelectedFiles.Count == 1 
				 && ActiveFilesList.SelectedFiles[0].IsDirty )
			{
				SaveNotesInformation(ActiveFilesList.SelectedFiles[0], true);
			}
		}

		/// <summary>
		/// Folder commands are enabled only when the selected path exists on disk. The current
		/// device is updated, the preview and additional info are reset, and both file lists are
		/// refilled for the new folder.
		/// </summary>
		private void ucDirectoryTree_AfterSelect(object sender, EventArgs e)
		{
			if (    ucDirectoryTree.SelectedPath != null
				 && ucDirectoryTree.SelectedPath.Exists)
			{
				createNewFolderToolStripMenuItem.Enabled	= true;
				deleteFolderToolStripMenuItem.Enabled		= true;
				renameFolderToolStripMenuItem.Enabled		= true;
				
				tsbCreateNewFolder.Enabled	= true;
				tsbDeleteFolder.Enabled		= true;
				tsbRenameFolder.Enabled     = true;
			}
			else
			{
				createNewFolderToolStripMenuItem.Enabled	= false;
				deleteFolderToolStripMenuItem.Enabled		= false;
				renameFolderToolStripMenuItem.Enabled		= false;

				tsbCreateNewFolder.Enabled  = false;
				tsbDeleteFolder.Enabled     = false;
				tsbRenameFolder.Enabled     = false;
			}

			CurrentlySelectedIDevice = ucDirectoryTree.SelectedDevice;

			RefreshSubMenuLists();
			SetPreviewPaneToDefault();
			SetAdditionalInfoToDefault();

			RefreshFilesLists();
		}

		/// <summary>
		/// Each change of device updates which tabs are shown.
		/// </summary>
		private void ucDirectoryTree_DeviceChanged(object sender, DeviceEventArgs e)
		{
			ShowHideTabs(e.Device);
		}

		/// <summary>
		/// Sets the drop effect. In WinForms KeyState, bit 8 is Ctrl and bit 4 is Shift: Ctrl asks
		/// for Copy and Shift asks for Move, each only if the source allows it. Otherwise the drive
		/// roots of the target and of the first dragged file decide: "D:\..." onto "C:\..." copies,
		/// while the same drive moves. With an empty list the effect is left unchanged.
		/// </summary>
		private void ucDirectoryTree_DragOver(object sender, DragEventArgs e)
		{

			DirectoryInfo targetDirInfo = ucDirectoryTree.DragDropTarget;
			// A null target means the pointer is not over a valid folder, so dropping is refused.
			if (targetDirInfo == null)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			List<DortatroFile> draggedFiles = (List<DortatroFile>)e.Data.GetData(typeof(List<DortatroFile>));

			if (draggedFiles.Count > 0)
			{
				if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
				{
					e.Effect = DragDropEffects.Copy;
				}
				else if ((e.KeyState & 4) == 4 && (e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
				{
					e.Effect = DragDropEffects.Move;
				}
				else
				{
					string targetDir_volumeName = Path.GetPathRoot(targetDirInfo.FullName);
					string draggedFile_volumeName = Path.GetPathRoot(draggedFiles[0].FullPathName);

					if (targetDir_volumeName != draggedFile_volumeName)
					{
						e.Effect = DragDropEffects.Copy;
					}
					else
					{
						e.Effect = DragDropEffects.Move;
					}
				}
			}
		}

		/// <summary>
		/// Copies or moves the dragged files according to the effect set in DragOver; any other
		/// effect does nothing. For a Dortatro device the files always go to the device's data
		/// folder, whatever folder is highlighted. The finally block clears the highlight,
		/// refreshes the active list, releases its mouse capture and resets the cursor, even after
		/// an error.
		/// </summary>
		private void ucDirectoryTree_DragDrop(object sender, DragEventArgs e)
		{
			if (ActiveFilesList == null)
			{
				return;
			}
			try
			{
				List<DortatroFile> draggedFiles = (List<DortatroFile>)e.Data.GetData(typeof(List<DortatroFile>));

				DirectoryInfo targetDirInfo;

				IDevice targetDevice = ((DirectoryTreeUserControl)sender).HighlightedDirectoryDevice;

				if (targetDevice.IsDortatroDevice)
				{
					targetDirInfo = new DirectoryInfo(targetDevice.DataFolderPath);
				}
				else
				{
					targetDirInfo = ucDirectoryTree.DragDropTarget;
				}

				if (targetDirInfo == null || draggedFiles.Count <= 0)
				{
					return;
				}

				Cursor.Current = Cursors.WaitCursor;

				switch (e.Effect)
				{
					case DragDropEffects.Copy:
						CopyToFolder(targetDirInfo.FullName, draggedFiles, true);
						break;
					case DragDropEffects.Move:
						MoveToFolder(targetDirInfo.FullName, draggedFiles, true);
						break;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				ucDirectoryTree.ClearHighlightedDirectory();

				ActiveFilesList.Refresh();

				ActiveFilesList.Capture = false;
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Highlights the right-clicked folder while the context menu is open, so the user can see
		/// which folder the command will act on.
		/// </summary>
		private void m_folderList_contextMenu_Opening(object sender, CancelEventArgs e)
		{
			if (ucDirectoryTree.RightClickSelectedPath != null)
			{
				ucDirectoryTree.HighlightRightClickSelectedPath();
			}
			else
			{
				ucDirectoryTree.ClearHighlightedDirectory();
			}
		}

		/// <summary>
		/// If an item was clicked, the highlight is left in place for the command; the folder
		/// commands above clear it themselves in their finally blocks.
		/// </summary>
		private void m_folderList_contextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
			{
				ucDirectoryTree.ClearHighlightedDirectory();
			}
		}

		/// <summary>
		/// A null device hides both optional tabs. The System Info tab is shown and refreshed only
		/// for Dortatro devices, and the Presets tab only when the device has preset files.
		/// </summary>
		private void ShowHideTabs(IDevice device)
		{
			if (device == null)
			{
				HideSysInfoTab();
				HidePresetsTab();
				return;
			}

			if (device.IsDortatroDevice)
			{
				ShowSysInfoTab();
				RefreshSysInfo();
			}
			else
			{
				HideSysInfoTab();
			}
			
			if (device.HasPresetFiles)
			{
				ShowPresetsTab();
			}
			else
			{
				HidePresetsTab();
			}
		}

		private void ShowSysInfoTab()
		{
			// The Contains checks in these four methods stop a tab page from being added twice or
			// removed when it is not present.
			if (!m_tabPageContainer.Contains(m_SysInfo_tabPage))
			{
				m_tabPageContainer.TabPages.Add(m_SysInfo_tabPage);
			}
		}

		private void HideSysInfoTab()
		{
			if (m_tabPageContainer.Contains(m_SysInfo_tabPage))
			{
				m_tabPageContainer.TabPages.Remove(m_SysInfo_tabPage);
			}
		}

		private void ShowPresetsTab()
		{
			if (!m_tabPageContainer.Contains(m_presets_tabPage))
			{
				m_tabPageContainer.TabPages.Add(m_presets_tabPage);
			}
		}

		private void HidePresetsTab()
		{
			if (m_tabPageContainer.Contains(m_presets_tabPage))
			{
				m_tabPageContainer.TabPages.Remove(m_presets_tabPage);
			}
		}

		/// <summary>
		/// Maps the selected tab to its file list: the file-list tab and the presets tab each have
		/// their own list. Any other tab, such as System Info, gives null.
		/// </summary>
		private FilesListBase ActiveFilesList
		{
			get
			{
				if (m_tabPageContainer.SelectedTab == m_fileList_tabPage)
				{
					return ucFilesListDortatroFiles;
				}
				else if (m_tabPageContainer.SelectedTab == m_presets_tabPage)
				{
					return ucFilesListPresets;
				}

				return null;
			}
		}

        /// <summary>
        /// Saves the notes of the first selected file only if it has unsaved changes. After a
        /// successful save, the additional info is read again from the file.
        /// </summary>
        private void m_toolStripBtn_SaveFile_Click(object sender, EventArgs e)
        {
            if (ActiveFilesList == null)
            {
                return;
            }

            int selectedFilesCount = ActiveFilesList.SelectedFiles.Count;
            if (selectedFilesCount < 1)
            {
                MessageBox.Show(Resources.Text_App_NoFilesSelectedMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            DortatroFile currentFile = ActiveFilesList.SelectedFiles[0];
            if ((currentFile.IsDirty && SaveNotesInformation(currentFile, false)) && (currentFile != null))
            {
                GetAdditionalInfo(currentFile);

            }
        }

        /// <summary>
        /// If the selected device is not ready, the lists are refilled and the menus are left
        /// unchanged. Otherwise the number of files selected in the sending list picks single,
        /// multiple or no-file mode. Focus then goes to the active list, or the system info is
        /// refreshed when there is none.
        /// </summary>
        private void FilesList_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (! ucDirectoryTree.SelectedDevice.IsReady)
                {
                    RefreshFilesLists();
                    return;
                }

                FilesListBase actualSender = (FilesListBase)sender;
                if (actualSender == null)
                {
                    return;
                }

                if (actualSender.SelectedFiles.Count == 1)
                {
                    SetForSingleFileSelected();
                }
                else if (actualSender.SelectedFiles.Count > 1)
                {
                    SetForMultipleFilesSelected();
                }
                else
                {
                    SetForNoFilesSelected();
                }

                if (ActiveFilesList != null)
                {
                    ActiveFilesList.Select();
                }
                else
                {
                    RefreshSysInfo();
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns without changing anything unless exactly one file is selected and it still
        /// exists on disk. Open is disabled on the presets tab. If the file's image cannot be
        /// shown, the default preview is used.
        /// </summary>
        private void SetForSingleFileSelected()
        {
            if (ActiveFilesList == null || ActiveFilesList.SelectedFiles.Count != 1)
            {
                return;
            }

            if (! File.Exists(ActiveFilesList.SelectedFiles[0].FullPathName))
            {
                return;
            }

            EnableMenuItems();
            EnableToolStrip();

            bool optionIsEnabled = !(ActiveFilesList == ucFilesListPresets);
            
            loadFileToolStripMenuItem.Enabled       = optionIsEnabled;
            m_toolStripBtn_FileOpen.Enabled = optionIsEnabled;

            DortatroFile selectedFile = ActiveFilesList.SelectedFiles[0];

            //Save button should always be disabled.
            m_toolStripBtn_SaveFile.Enabled = false;

            if (!SetImageInPreviewPane(selectedFile, false))
            {
                SetPreviewPaneToDefault();
            }

            GetAdditionalInfo(selectedFile);
        }

        /// <summary>
        /// In multi-file mode, the commands that act on one file (open, rename, edit) are disabled
        /// by the true argument.
        /// </summary>
        private void SetForMultipleFilesSelected()
        {
            EnableMenuItems(true);
            EnableToolStrip(true);
            SetAdditionalInfoToDefault();

            FreePreviewPane();
        }

        private void SetForNoFilesSelected()
        {
            DisableMenuItems();
            DisableToolStrip();
            SetAdditionalInfoToDefault();

            FreePreviewPane();
        }

        private void FilesList_FileActivated(object sender, FileListEventArgs e)
        {
            OpenFile(e.File);
        }

        /// <summary>
        /// Fills the list only for a ready Dortatro device, from its data folder. For any other
        /// device this overload leaves the list untouched.
        /// </summary>
        private void PopulateFilesList(FilesListBase filesList, IDevice device)
        {
            if (!device.IsReady)
            {
                return;
            }

            if (device.IsDortatroDevice)
            {
                PopulateFilesList(filesList, device, new DirectoryInfo(device.DataFolderPath));
            }
        }

        /// <summary>
        /// Returns if the path does not exist. A Dortatro device ignores the path and uses its data
        /// folder; other devices list the given directory.
        /// </summary>
        private void PopulateFilesList(FilesListBase filesList, IDevice device, string path)
        {
            if (!Directory.Exists(path))
            {
                return;
            }

            if (device.IsDortatroDevice)
            {
                PopulateFilesList(filesList, device); //unecessary to get param 'path' since we already have valid path to dortatro dir
            }
            else
            {
                PopulateFilesList(filesList, device, new DirectoryInfo(path));
            }
        }

        /// <summary>
        /// Clears the list and refills it inside BeginUpdate/EndUpdate; EndUpdate runs in the
        /// finally block even if GetFiles throws. If directoryInfo does not exist, the list stays
        /// empty. For a Dortatro device the data folder is read instead of directoryInfo.
        /// </summary>
        private void PopulateFilesList(FilesListBase filesList, IDevice device, DirectoryInfo directoryInfo)
        {

            try
            {
                filesList.BeginUpdate();
                Cursor.Current = Cursors.WaitCursor;
                filesList.Clear();

                if (directoryInfo.Exists)
                {
                    List<DortatroFile> fileInfos;

                    if (device.IsDortatroDevice)
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(device.DataFolderPath);
                        fileInfos = DortatroFileMgmt.GetFiles(dirInfo);
                    }
                    else
                    {
                        fileInfos = DortatroFileMgmt.GetFiles(directoryInfo);
                    }

                    foreach (DortatroFile fileInfo in fileInfos)
                    {
                        filesList.Add(fileInfo);
                    }

                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                filesList.EndUpdate();
            }
        }

        /// <summary>
        /// Both lists are refilled from the same selected device and path. The selection is
        /// restored only on the list that was active before the refill.
        /// </summary>
        private void RefreshFilesLists()
        {
            FilesListBase prevFilesList = null;
            List<DortatroFile> prevSelectedFiles = null;

            if (ActiveFilesList != null)
            {
                prevFilesList = ActiveFilesList;
                // The selection is saved before the lists are refilled. It is then restored by
                // matching file paths.
                prevSelectedFiles = prevFilesList.SelectedFiles;
            }

            ucFilesListDortatroFiles.Refresh();
            ucFilesListPresets.Refresh();

            if (ucDirectoryTree.SelectedPath != null)
            {
                PopulateFilesList(ucFilesListDortatroFiles, ucDirectoryTree.SelectedDevice, ucDirectoryTree.SelectedPath);
                PopulateFilesList(ucFilesListPresets, ucDirectoryTree.SelectedDevice, ucDirectoryTree.SelectedPath);
            }

            if (prevFilesList != null && prevSelectedFiles != null)
            {
                foreach (DortatroFile file in prevSelectedFiles)
                {
                    prevFilesList.SelectFile(file);
                }
            }

            // When a file list is active it gets focus; otherwise the System Info tab is showing,
            // so its data is reloaded instead.
            if (ActiveFilesList != null)
            {
                prevFilesList.Select();
            }
            else
            {
                RefreshSysInfo();
            }
        }

        /// <summary>
        /// When a file-list tab is entered, an empty list goes to no-file mode, a list with nothing
        /// selected gets its first item selected, and an existing selection of one or more files
        /// sets the matching mode. An InvalidCastException from any of these steps is caught and
        /// ignored.
        /// </summary>
        private void FilesListTabPage_Enter(object sender, EventArgs e)
        {
            try
            {
                if (ActiveFilesList != null)
                {
                    if (ActiveFilesList.Count > 0)
                    {
                        if (ActiveFilesList.SelectedFiles.Count <= 0)
                        {
                            ActiveFilesList.SelectFile(ActiveFilesList[0]);
                        }
                        else if (ActiveFilesList.SelectedFiles.Count == 1)
                        {
                            SetForSingleFileSelected();
                        }
                        else
                        {
                            SetForMultipleFilesSelected();
                        }
                    }
                    else
                    {
                        SetForNoFilesSelected();
                    }
                    ActiveFilesList.Select();
                }
            }
            catch (InvalidCastException)
            {
            }
        }

        private void EnableMenuItems()
        {
            EnableMenuItems(false);
        }

        /// <summary>
        /// Copy, move, delete and email stay enabled in both modes; load and rename are enabled
        /// only for a single file. The overload without a parameter is single-file mode.
        /// </summary>
        private void EnableMenuItems(bool forMultipleFiles)
        {
            loadFileToolStripMenuItem.Enabled = !forMultipleFiles;
            copyToToolStripMenuItem.Enabled = true;
            moveToToolStripMenuItem.Enabled = true;
            deleteToolStripMenuItem1.Enabled = true;
            renameToolStripMenuItem1.Enabled = !forMultipleFiles;
            emailToolStripMenuItem1.Enabled = true;
        }

        private void DisableMenuItems()
        {
            loadFileToolStripMenuItem.Enabled = false;
            copyToToolStripMenuItem.Enabled = false;
            moveToToolStripMenuItem.Enabled = false;
            deleteToolStripMenuItem1.Enabled = false;
            renameToolStripMenuItem1.Enabled = false;
            emailToolStripMenuItem1.Enabled = false;
        }

        private void EnableToolStrip()
        {
            EnableToolStrip(false);
        }

        /// <summary>
        /// In multi-file mode, open and edit are disabled; save is disabled in every mode.
        /// </summary>
        private void EnableToolStrip(bool forMultipleFiles)
        {
            m_toolStripBtn_FileOpen.Enabled = !forMultipleFiles;
            m_toolStripBtn_EmailFile.Enabled = true;
            m_toolStripBtn_DeleteFile.Enabled = true;
            m_toolStripBtn_EditFile.Enabled = !forMultipleFiles;

            //Save button should always be disabled.
            m_toolStripBtn_SaveFile.Enabled = false;            
            m_toolStripDropDownBtn_CopyTo.Enabled = true;
            m_toolStripDropDownBtn_MoveTo.Enabled = true;
        }

        private void DisableToolStrip()
        {
            m_toolStripBtn_FileOpen.Enabled = false;
            m_toolStripBtn_EmailFile.Enabled = false;
            m_toolStripBtn_DeleteFile.Enabled = false;
            m_toolStripBtn_EditFile.Enabled = false;
            m_toolStripBtn_SaveFile.Enabled = false;
            m_toolStripDropDownBtn_CopyTo.Enabled = false;
            m_toolStripDropDownBtn_MoveTo.Enabled = false;
        }

        /// <summary>
        /// The System Info tab has no file list, so every file command is disabled while it is
        /// shown.
        /// </summary>
        private void SysInfoTabPage_Enter(object sender, EventArgs e)
        {
            DisableMenuItems();
            DisableToolStrip();

            IDevice currentDevice = ucDirectoryTree.SelectedDevice;
            if (currentDevice != null)
            {
                PopulateSysInfo(currentDevice);
            }
            else
            {
                ClearSysInfo();
            }
        }

        /// <summary>
        /// Fills the four system-info boxes for a Dortatro device and clears them for any other
        /// device or null. The cast needs every Dortatro device to be a LicensedDevice; otherwise
        /// it throws InvalidCastException.
        /// </summary>
        private void PopulateSysInfo(IDevice device)
        {
            if (device != null && device.IsDortatroDevice)
            {
                int fontPointSize = (int) ucSysInfo_UserCtrl.m_sysInfo_serialNum_textBox.Font.SizeInPoints;
                string serialNumDisplay = ((LicensedDevice) device).SerialNumberDisplay;
                // A rough width is the font point size times the number of characters; for
                // example, 9 points and 20 characters give 180. The boxes are only widened, never
                // narrowed, and all four get the same width.
                int minWidth = fontPointSize * serialNumDisplay.Length;

                if (minWidth > ucSysInfo_UserCtrl.m_sysInfo_serialNum_textBox.Width)
                {
                    ucSysInfo_UserCtrl.m_sysInfo_serialNum_textBox.Width = minWidth;
                    ucSysInfo_UserCtrl.m_sysInfo_bundleNum_textBox.Width = minWidth;
                    ucSysInfo_UserCtrl.m_sysInfo_VersionNum_textBox.Width = minWidth;
                    ucSysInfo_UserCtrl.m_sysInfo_SubStatus_textBox.Width = minWidth;
                }

                ucSysInfo_UserCtrl.m_sysInfo_serialNum_textBox.Text = serialNumDisplay;
                ucSysInfo_UserCtrl.m_sysInfo_bundleNum_textBox.Text = device.BundleName;
                ucSysInfo_UserCtrl.m_sysInfo_VersionNum_textBox.Text = device.Version.ToString();
                ucSysInfo_UserCtrl.m_sysInfo_SubStatus_textBox.Text = device.SubscriptionStatus;
                
                // The bundle field is hidden for devices whose name IsMicroscanDevice accepts.
                if(DeviceSettings.IsMicroscanDevice(device.Name))
                {
                    ucSysInfo_UserCtrl.makeBundleNumVisible(false);
                }
                else
                {
                    ucSysInfo_UserCtrl.makeBundleNumVisible(true);
                }
                SetPreviewPaneToDefault();
                SetAdditionalInfoToDefault();
            }
            else
            {
                ClearSysInfo();
            }
        }

        private void ClearSysInfo()
        {
            ucSysInfo_UserCtrl.m_sysInfo_serialNum_textBox.Clear();
            ucSysInfo_UserCtrl.m_sysInfo_bundleNum_textBox.Clear();
            ucSysInfo_UserCtrl.m_sysInfo_VersionNum_textBox.Clear();
            ucSysInfo_UserCtrl.m_sysInfo_SubStatus_textBox.Clear();
        }

        /// <summary>
        /// Clears first so the fields are empty even when PopulateSysInfo takes the branch for a
        /// device that is not a Dortatro device.
        /// </summary>
        private void RefreshSysInfo()
        {
            ClearSysInfo();
            PopulateSysInfo(ucDirectoryTree.SelectedDevice);
        }

        /// <summary>
        /// Creates the chosen default folder if it is missing, refilling the lists only in that
        /// case, and then moves the tree to it. Errors are shown as a warning that names where they
        /// came from, rather than being passed on.
        /// </summary>
        private void ucDefaultFolderUserCtrl_FolderSelected(object sender, DefaultFolderSelectedEventArgs e)
        {
            try
            {
                if (!Directory.Exists(e.Path))
                {
                    Directory.CreateDirectory(e.Path);

                    RefreshFilesLists();
                }
                ucDirectoryTree.SetTreeToDir(e.Path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " in DataManagement:FolderSelected", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
