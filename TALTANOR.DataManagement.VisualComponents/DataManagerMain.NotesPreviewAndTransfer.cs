/*
 * Carries out the file work of the data manager control: drag-and-drop onto the default-folder
 * control, notes editing, the image preview, copy and move, paste and start-up. A drop picks copy
 * or move from the modifier keys or, when no usable key is held, from whether source and target
 * share a path root. It then routes through CopyToFolder or MoveToFolder, which prompt to create a
 * missing folder and hand the file work to DortatroFileMgmt. Batch operations set
 * DortatroFileMgmt.IsSingleFileOperation and bracket their per-file calls with StartTransaction
 * and EndTransaction. The notes text box and the preview pane keep their current DortatroFile in
 * their Tag properties, and every single-file copy or move first frees the preview image.
 * Initialize stores the service broker, loads the viewer and device-watcher services, fills the
 * directory tree and chooses the starting location.
 */
#region Namespace Inclusions
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Principal;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using DortaTro.XtFramework;

using TALTANOR.Common;
using TALTANOR.DeviceManagement.Interface;
using TALTANOR.Viewer.Interface;
#endregion

namespace TALTANOR.DataManagement.VisualComponents
{
    public partial class DataManagerMain : UserControl
    {
        /// <summary>
        /// Recomputes the drop effect on every DragOver; DragDrop later acts on the effect chosen
        /// here.
        /// </summary>
        private void ucDefaultFolderUserCtrl_DragOver( object sender, DragEventArgs e)
        {
            // With no active files list the handler returns without touching Effect.
            if (null == ActiveFilesList)
            {
                return;
            }

            // GetData gives null when the drag carries no List<DortatroFile>; that case is handled
            // after the target check.
            List<DortatroFile> sourceFiles = (List<DortatroFile>)e.Data.GetData(typeof(List<DortatroFile>));
            DirectoryInfo targetDir = ucDefaultFolderUserCtrl.DragDropTarget;

            // No folder under the pointer refuses the drop outright, even before the source list
            // is checked.
            if (targetDir == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            // An absent or empty list leaves Effect as it was; the code below needs
            // sourceFiles[0].
            if (sourceFiles == null || sourceFiles.Count <= 0)
            {
                return;
            }

            // In DragEventArgs.KeyState, bit 8 is the Ctrl key; copy is chosen only when the drag
            // source also allows Copy.
            if (((e.KeyState & 8) == 8) && (DragDropEffects.Copy == (e.AllowedEffect & DragDropEffects.Copy)))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }
            else
            {
                // Bit 4 is the Shift key, which asks for a move under the same AllowedEffect
                // check; Ctrl held without an allowed Copy falls through to this test.
                if (((e.KeyState & 4) == 4) && (DragDropEffects.Move == (e.AllowedEffect & DragDropEffects.Move)))
                {
                    e.Effect = DragDropEffects.Move;
                    return;
                }
            }

            {
                // With no usable modifier, different roots copy and the same root moves, e.g.
                // "C:\" against "D:\" copies. Only the first file's root is compared, so a mixed
                // selection follows file 0.
                String targetRoot = Path.GetPathRoot(targetDir.FullName);
                String sourceRoot = Path.GetPathRoot(sourceFiles[0].FullPathName);
                if (targetRoot != sourceRoot)
                { // copy
                    e.Effect = DragDropEffects.Copy;
                }
                else
                    e.Effect = DragDropEffects.Move;
            }
         }

        /// <summary>
        /// Performs the drop using the effect DragOver last chose; the modifier keys are not read
        /// again here.
        /// </summary>
        private void ucDefaultFolderUserCtrl_DragDrop( object sender, DragEventArgs e)
        {
            if ( ActiveFilesList == null)
            {
                return;
            }

            List<DortatroFile> sourceFiles = (List<DortatroFile>)e.Data.GetData(typeof(List<DortatroFile>));
            DirectoryInfo targetDir = ucDefaultFolderUserCtrl.DragDropTarget;
            if (targetDir == null)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Copy and Move are acted on directly. Any other effect repeats DragOver's root
                // comparison.
                switch (e.Effect)
                {
                    case DragDropEffects.Copy:
                        // The list overload refreshes the file lists after each file
                        // (bPerformRefresh true) and stops at the first failure; files already
                        // copied stay copied.
                        CopyToFolder(targetDir.FullName, sourceFiles, true);
                        break;
                    case DragDropEffects.Move:
                        MoveToFolder(targetDir.FullName, sourceFiles, true);
                        break;
                    default:
                        String targetRoot = Path.GetPathRoot(targetDir.FullName);
                        String sourceRoot = Path.GetPathRoot(sourceFiles[0].FullPathName);
                        if (targetRoot != sourceRoot)
                        { // copy
                            CopyToFolder(targetDir.FullName, sourceFiles, true);
                        }
                        else
                            MoveToFolder(targetDir.FullName, sourceFiles, true);
                        break;
                }
            }
            catch (Exception exp)
            {
                // Any exception from the transfer is shown to the user instead of reaching the
                // caller.
                MessageBox.Show(exp.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The finally block refreshes the list, releases mouse capture and restores the
                // cursor even after a failure.
                ActiveFilesList.Refresh();
                ActiveFilesList.Capture = false;
                Cursor.Current = Cursors.Default;
            }
        }

        #region Additional Notes Code

        //To get Additional Information corresponding to the dortatro file

        public void GetAdditionalInfo(DortatroFile file)
        {
            // Resetting first gives the previously shown file, still held in Tag, a prompted
            // chance to save unsaved notes before its text is replaced.
            SetAdditionalInfoToDefault();

            if (file.ContainsHeaderInfo)
            {
                string strAdditionalInfo = "";
                strAdditionalInfo = file.GetAdditionalInfo();
                // Tag is cleared before Text is set, so TextChanged finds no file and does not
                // mark the freshly loaded file dirty. The file is attached only as the last step.
                // Files without header info stay disabled and empty from the reset.
                m_additionalNotes_textBox.Tag = null;
                m_additionalNotes_textBox.Text = strAdditionalInfo;
                m_additionalNotes_textBox.Enabled = true;
                m_additionalNotes_textBox.BackColor = System.Drawing.SystemColors.Window;
                m_additionalNotes_textBox.ReadOnly = false;
                m_additionalNotes_textBox.Tag = file;
            }
        }

        public void SetAdditionalInfoToDefault()
        {
            // Tag holds the file whose notes are shown, and IsDirty was set by TextChanged. The
            // save prompts the user because userConfirm is true.
            if (m_additionalNotes_textBox.Tag is DortatroFile)
            {
                DortatroFile file = m_additionalNotes_textBox.Tag as DortatroFile;

                if (file.IsDirty)
                {
                    SaveNotesInformation(file, true);
                }
            }
            m_additionalNotes_textBox.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            m_additionalNotes_textBox.Enabled = false;
            // Tag is cleared before Text, so clearing the text cannot mark any file dirty through
            // TextChanged.
            m_additionalNotes_textBox.Tag = null;
            m_additionalNotes_textBox.Text = string.Empty;
            m_additionalNotes_textBox.ReadOnly = true;
        } //To set Additional Information to the dortatro file

        /// <summary>
        /// Returns false without writing when the file has no header info; otherwise returns the
        /// result of the file's own SetAdditionalInfo.
        /// </summary>
        public bool SetAdditionalInfoToFile(DortatroFile file, string notes)
        {
            bool bRet = false;
            if (file.ContainsHeaderInfo)
            {
                bRet = file.SetAdditionalInfo(notes);
            }
            return bRet;
        }

        /// <summary>
        /// Writes the notes box's current text, not a stored copy, so the box must still show this
        /// file's notes. With userConfirm false no prompt appears and the save proceeds as if Yes
        /// was chosen. Returns true only when the text was valid and written.
        /// </summary>
        private bool SaveNotesInformation(DortatroFile file, bool userConfirm)
        {
            DialogResult confirmResult = DialogResult.Yes;

            if (userConfirm)
            {
                confirmResult = MessageBox.Show(Properties.Resources.Text_App_AddNotesChangeMsg,
                                                Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            // A YesNo box returns Yes or No; the final else returns false for any other result.
            if (confirmResult == DialogResult.No)
            {
                return false;
            }
            else if (confirmResult == DialogResult.Yes)
            {
                // Because notes is not case sensative, no checking
                if (!MODISFileInfo.IsValidHeaderString(m_additionalNotes_textBox.Text))
                {
                    // Text that fails IsValidHeaderString is never written. The warning has only
                    // an OK button, and the method then returns false.
                    DialogResult result = MessageBox.Show(Properties.Resources.Text_App_AddNotesTooLongMsg,
                                                          Application.ProductName,
                                                          MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (result == DialogResult.OK)
                    {
                        return false;
                    }
                }
                else
                {
                    // else File contains Notes data, set it;
                    if (!SetAdditionalInfoToFile(file, m_additionalNotes_textBox.Text))
                    {
                        // A write failure reports an error and returns false, so the list refresh
                        // and the disabling of Save below are skipped.
                        MessageBox.Show(Properties.Resources.Text_App_FileSaveErrorMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            //Notes data as been updated; Refresh active files tab.
            if (ActiveFilesList != null)
            {
                // The list is refreshed so it shows the file's updated notes.
                ActiveFilesList.Refresh();
            }

            //Disable save toolstrip icon 
            m_toolStripBtn_SaveFile.Enabled = false;

            // The save button is disabled only on this success path.
            return true;
        }

        /// <summary>
        /// The first edit marks the tagged file dirty and enables Save. Later edits find the file
        /// already dirty and skip this step.
        /// </summary>
        private void m_additionalNotes_textBox_TextChanged(object sender, EventArgs e)
        {
            // Set toolstrip button to be save enabled when any edits are made to the notes Text box.
            if (m_additionalNotes_textBox.Tag is DortatroFile)
            {
                DortatroFile file = m_additionalNotes_textBox.Tag as DortatroFile;
                if (!file.IsDirty)
                {
                    // IsDirty is what SetAdditionalInfoToDefault checks before offering to save.
                    file.IsDirty = true;
                    //enable save toolstrip icon 
                    m_toolStripBtn_SaveFile.Enabled = true;
                }
            }

            // Check for validity of the text, show message in case of invalid text
            if (!MODISFileInfo.IsValidHeaderString(m_additionalNotes_textBox.Text))
            {
                // Validation runs on every text change, so each edit that leaves the text invalid
                // shows the warning again.
                MessageBox.Show(Properties.Resources.Text_App_AddNotesSpaceWarningMsg, Application.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion Additional Notes Code
        
        #region Preview Pane Code
       
        /// <summary>
        /// Shows the placeholder image centered with its tooltip. Clearing Tag makes the next
        /// SetImageInPreviewPane call rebuild its thumbnail. Disposing a previous image is left to
        /// FreePreviewPane, which calls this method last.
        /// </summary>
        private void SetPreviewPaneToDefault()
        {
            m_previewPane.Image = Properties.Resources.PreviewNotAvailable;
            m_previewPane.Tag = null;

            m_previewPane.SizeMode = PictureBoxSizeMode.CenterImage;

            // RemoveAll drops the file-name tooltip set by SetImageInPreviewPane before the
            // placeholder message is set.
            m_PictureBoxToolTip.RemoveAll();
            m_PictureBoxToolTip.SetToolTip(m_previewPane, Properties.Resources.Text_App_PreviewNotAvailableMsg);
        }

        /// <summary>
        /// Returns true when an image file's thumbnail is shown or already on display. Returns
        /// false for missing files, non-image types and load failures, and callers then show the
        /// placeholder. bResizing forces a rebuild for the same file because the panel size has
        /// changed.
        /// </summary>
        private bool SetImageInPreviewPane(DortatroFile file, bool bResizing)
        {
            if (!file.FileInfo.Exists)
            {
                return false;
            }

            if (file.Type == DortatroFileType.Image)
            {
                // Tag is compared by reference with the file, so only the same DortatroFile object
                // skips the rebuild.
                if (m_previewPane.Tag == file && !bResizing)
                {
                    // Don't create the image again.
                    return true;
                }

                Image img = null;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // Image.FromFile keeps the file open until the image is disposed. The image is
                    // disposed below once the thumbnail has been made, or on a failure, so the
                    // file is released before any copy or move.
                    img = Image.FromFile(file.FullPathName);
                    // Each dimension is clamped on its own to Panel2. In an 800×600 panel a
                    // 300×200 image stays 300×200 and is centered. A 1600×1200 image becomes
                    // 800×600 and is stretched. A 1000×400 image becomes 800×400. A dimension
                    // equal to the panel size also counts as resized, because the test is strict.
                    int width = 0;
                    int height = 0;

                    Image thumbnail;
                    bool bResized = false;
                    // Resize the image to fit.
                    if (img.Height < splitContainer4.Panel2.Height)
                    {
                        height = img.Height;
                    }
                    else
                    {
                        bResized = true;
                        height = splitContainer4.Panel2.Height;
                    }
                    if (img.Width < splitContainer4.Panel2.Width)
                    {
                        width = img.Width;
                    }
                    else
                    {
                        bResized = true;
                        width = splitContainer4.Panel2.Width;
                    }

                    // GetThumbnailImage returns a new Image, so the source image can be disposed
                    // once this call returns.
                    thumbnail = img.GetThumbnailImage(width, height, null, IntPtr.Zero);

                    // The thumbnail shown before, e.g. at the size before a resize, is released.
                    Image shownImage = m_previewPane.Image;
                    // The new thumbnail is assigned before the old one is disposed, so the pane
                    // never holds a disposed image.
                    m_previewPane.Image = thumbnail;
                    if (shownImage != null)
                    {
                        shownImage.Dispose();
                    }
                    m_PictureBoxToolTip.SetToolTip(m_previewPane, Path.GetFileName(file.FullFileName));
                    img.Dispose();

                    // Tag is set only after the thumbnail is in place; the resize handler treats a
                    // non-null Tag as a loaded image.
                    m_previewPane.Tag = file;
                    if (bResized)
                    {
                        m_previewPane.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    else
                    {
                        m_previewPane.SizeMode = PictureBoxSizeMode.CenterImage;
                    }

                    Cursor.Current = Cursors.Default;
                }
                catch
                {
                    // Any failure while loading or scaling disposes the source image, restores the
                    // cursor and reports false.
                    if (img != null)
                    {
                        img.Dispose();
                    }
                    Cursor.Current = Cursors.Default;
                    return false;
                }

                return true;
            }

            // Files that are not images always get the placeholder from callers.
            return false;
        }

        /// <summary>
        /// Runs before each single-file copy or move. The displayed image is disposed and the pane
        /// ends on the placeholder, so a later selection rebuilds its thumbnail.
        /// </summary>
        private void FreePreviewPane()
        {
            if (m_previewPane.Image != null)
            {
                m_previewPane.Image.Dispose();
            }
            // Image is nulled after Dispose so the pane does not paint a disposed image during the
            // Refresh below.
            m_previewPane.Image = null;

            m_previewPane.Tag = null;

            m_previewPane.Refresh();

            SetPreviewPaneToDefault();
        }

        /// <summary>
        /// Rebuilds only for the Dortatro files list and only with exactly one file selected. It
        /// uses the selected file, not the file in Tag, and passes true to force scaling to the new
        /// panel size.
        /// </summary>
        private void PreviewPane_Resize( object sender, EventArgs e)
        {
            if ( this.ActiveFilesList != ucFilesListDortatroFiles)
                return;

            if ((m_previewPane.Tag != null) && (m_previewPane.Tag.ToString() != "")) // Image is loaded.
            {
                if (ucFilesListDortatroFiles.SelectedFiles.Count != 1)
                {
                    return;
                }

                DortatroFile file = ucFilesListDortatroFiles.SelectedFiles[0];

                if (file != null && !SetImageInPreviewPane(file, true))
                {
                    // A failed rebuild falls back to the placeholder.
                    SetPreviewPaneToDefault();
                }
            }
        } 
        #endregion Preview Pane Code

        #region Copy / Move Utility Methods

        /// <summary>
        /// Copies the files in order and stops at the first failure. Returns the last attempt's
        /// result, so an empty list gives false.
        /// </summary>
        private bool CopyToFolder(string targetFolder, List<DortatroFile> sourceFiles, bool bPerformRefresh)
        {
            bool bOperationSucceed = false;
            foreach (DortatroFile srcFile in sourceFiles)
            {
                bOperationSucceed = CopyToFolder(targetFolder, srcFile, bPerformRefresh);
                if (false == bOperationSucceed)
                {
                    break;
                }
            }
            return bOperationSucceed;
        }
        private bool CopyToFolder(string targetFolder, DortatroFile sourceFile, bool bPerformRefresh)
        {
            // The preview is freed before every copy, not only when the file being copied is the
            // one previewed.
            FreePreviewPane();

            // Check to see if target folder exists; if not prompt user for creation
            if (false == CheckFolderExists(targetFolder))
            {
                // A missing folder that the user declines, or that cannot be created, fails this
                // file. The list overloads then stop.
                return false;
            }

            // The target keeps the source's full file name, so a file with the same name in the
            // target folder is handled by DortatroFileMgmt.CopyFile.
            string targetFullPath = Path.Combine(targetFolder, sourceFile.FullFileName);
            // The lists are refreshed whether or not the copy succeeded, when bPerformRefresh asks
            // for it.
            bool bOperationSucceed = DortatroFileMgmt.CopyFile(sourceFile.FullPathName, targetFullPath);

            if (bPerformRefresh)
            {
                RefreshFilesLists();
            }

            return bOperationSucceed;
        }

        /// <summary>
        /// Same order-and-stop rule as the folder overload, targeting one device.
        /// </summary>
        private bool CopyToDevice(IDevice device, List<DortatroFile> sourceFiles, bool bPerformRefresh)
        {
            bool bOperationSucceed = false;
            foreach (DortatroFile srcFile in sourceFiles)
            {
                bOperationSucceed = CopyToDevice(device, srcFile, bPerformRefresh);
                if (false == bOperationSucceed)
                {
                    break;
                }
            }
            return bOperationSucceed;
        }
        private bool CopyToDevice(IDevice device, DortatroFile sourceFile, bool bPerformRefresh)
        {
            // A device copy is a plain folder copy into the device's DataFolderPath.
            return CopyToFolder(device.DataFolderPath, sourceFile, bPerformRefresh);
        }

        /// <summary>
        /// Copies a batch inside one DortatroFileMgmt transaction, with no per-file refresh. Only
        /// the first file's folder is compared with the target, by exact string equality, and a
        /// match shows the same message the move path uses. Null or empty input does nothing.
        /// </summary>
        private void CopyFilesToFolder(List<DortatroFile> files, DirectoryInfo targetDir)
        {
            if (files != null && files.Count > 0)
            {
                if (null != targetDir)
                {
                    String sourceFolder = Path.GetDirectoryName(files[0].FullPathName);

                    if (sourceFolder == targetDir.FullName)
                    {
                        MessageBox.Show(CommonStrings.Text_CannotMoveFileMsg + ": " + files[0].Name, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The single-file flag is set before StartTransaction, so DortatroFileMgmt can
                    // choose how to report progress for the batch.
                    if (files.Count == 1)
                    {
                        DortatroFileMgmt.IsSingleFileOperation = true;
                    }
                    else if (files.Count > 1)
                    {
                        DortatroFileMgmt.IsSingleFileOperation = false;
                    }

                    // Every StartTransaction here reaches EndTransaction below, including when the
                    // loop breaks on a failed copy.
                    DortatroFileMgmt.StartTransaction();
                    foreach (DortatroFile srcFile in files)
                    {
                        if (!this.CopyToFolder(targetDir.FullName, srcFile, false))
                        {
                            break;
                        }
                    }


                    // EndTransaction's result is taken as the cancel flag; a cancelled batch
                    // leaves the selection untouched.
                    bool bProgressBarCancelled = DortatroFileMgmt.EndTransaction();
                    // Update UI
                    if (!bProgressBarCancelled && ActiveFilesList.SelectedIndices.Length > 0)
                    {
                        int firstSelectedIndex = ActiveFilesList.SelectedIndices[0];
                        foreach (DortatroFile file in ActiveFilesList.SelectedFiles)
                        {
                            ActiveFilesList.DeSelectFile(file);
                        }
                        if (firstSelectedIndex >= 1)
                        {
                            ActiveFilesList.SelectFile(firstSelectedIndex - 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the files in order and stops at the first failure; an empty list returns false.
        /// </summary>
        private bool MoveToFolder(string targetFolder, List<DortatroFile> sourceFiles, bool bPerformRefresh)
        {
            bool bOperationSucceed = false;
            foreach (DortatroFile srcFile in sourceFiles)
            {
                bOperationSucceed = MoveToFolder(targetFolder, srcFile, bPerformRefresh);
                if (false == bOperationSucceed)
                {
                    break;
                }
            }
            return bOperationSucceed;
        }
        private bool MoveToFolder(string targetFolder, DortatroFile sourceFile, bool bPerformRefresh)
        {
            // Freed first, as in CopyToFolder.
            FreePreviewPane();

            // As with a copy, a missing target folder is made after a prompt.
            if (false == CheckFolderExists(targetFolder))
            {
                return false;
            }

            string targetFullPath = Path.Combine(targetFolder, sourceFile.FullFileName);
            // MoveFile takes the DortatroFile itself, not its path as CopyFile does.
            bool bOperationSucceed = DortatroFileMgmt.MoveFile(sourceFile, targetFullPath);

            if (bPerformRefresh)
            {
                // The lists are refreshed whether or not the move succeeded, when bPerformRefresh
                // asks for it.
                RefreshFilesLists();
            }

            return bOperationSucceed;
        }

        private bool MoveToDevice(IDevice device, List<DortatroFile> sourceFiles, bool bPerformRefresh)
        {
            bool bOperationSucceed = false;
            foreach (DortatroFile srcFile in sourceFiles)
            {
                bOperationSucceed = MoveToDevice(device, srcFile, bPerformRefresh);
                if (false == bOperationSucceed)
                {
                    break;
                }
            }
            return bOperationSucceed;
        }
        private bool MoveToDevice(IDevice device, DortatroFile sourceFile, bool bPerformRefresh)
        {
            // A device move is a folder move into the device's DataFolderPath.
            return MoveToFolder(device.DataFolderPath, sourceFile, bPerformRefresh);
        }

        /// <summary>
        /// Runs as CopyFilesToFolder does, and also removes each file from ActiveFilesList right
        /// after its move succeeds. A failed move stops the loop and leaves that file and all later
        /// files in the list.
        /// </summary>
        private void MoveFilesToFolder(List<DortatroFile> files, DirectoryInfo targetDir)
        {
            if (files != null && files.Count > 0)
            {
                if (null != targetDir)
                {
                    String sourceFolder = Path.GetDirectoryName(files[0].FullPathName);

                    if (sourceFolder == targetDir.FullName)
                    {
                        MessageBox.Show(CommonStrings.Text_CannotMoveFileMsg + ": " + files[0].Name, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    Cursor.Current = Cursors.WaitCursor;
                    if (files.Count == 1)
                    {
                        DortatroFileMgmt.IsSingleFileOperation = true;
                    }
                    else if (files.Count > 1)
                    {
                        DortatroFileMgmt.IsSingleFileOperation = false;
                    }

                    DortatroFileMgmt.StartTransaction();
                    foreach (DortatroFile file in files)
                    {
                        if (!this.MoveToFolder(targetDir.FullName, file, false))
                        {
                            break;
                        }

                        // Removal follows the move, so files that were never moved stay visible.
                        ActiveFilesList.Remove(file);
                    }

                    bool bProgressBarCancelled = DortatroFileMgmt.EndTransaction();
                    // Update UI
                    if (!bProgressBarCancelled && ActiveFilesList.SelectedIndices.Length > 0)
                    {
                        int firstSelectedIndex = ActiveFilesList.SelectedIndices[0];
                        foreach (DortatroFile file in ActiveFilesList.SelectedFiles)
                        {
                            ActiveFilesList.DeSelectFile(file);
                        }
                        if (firstSelectedIndex >= 1)
                        {
                            ActiveFilesList.SelectFile(firstSelectedIndex - 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the folder exists, or when the user agrees and DortatroFileMgmt
        /// creates it. Declining or a failed creation shows an error and returns false.
        /// </summary>
        bool CheckFolderExists(string targetDir)
        {
            if (!Directory.Exists(targetDir))
            {
                // The prompt shows the path without a trailing separator, e.g. "D:\Data\" is shown
                // as "D:\Data".
                DialogResult result = MessageBox.Show(targetDir.TrimEnd(Path.DirectorySeparatorChar) + Environment.NewLine + Environment.NewLine + CommonStrings.Text_FolderNotExistPrompt, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    bool bOperationSucceeded = DortatroFileMgmt.CreateNewDirectory(targetDir);
                    if (!bOperationSucceeded)
                    {
                        MessageBox.Show(CommonStrings.Text_ErrorOccurred, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // The tree is refreshed so the newly created folder appears in it.
                    ucDirectoryTree.Refresh();
                }
                else
                {
                    MessageBox.Show(CommonStrings.Text_FolderNotExist, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Copies each source file into the destination chosen from the tree and never deletes a
        /// source. Empty input returns true with no transaction. Returns false only on a cut whose
        /// target equals its source, or on an exception. A failed copy breaks the loop but still
        /// returns true.
        /// </summary>
        private bool DoPaste(ref List<DortatroFile> sourceFiles, FileEditOperationType editOperation)
        {
            if (sourceFiles.Count <= 0)
            {
                return true;
            }

            String destPath = "";
            try
            {
                IDevice device = this.ucDirectoryTree.SelectedDevice;

                // A Dortatro device pastes into its data folder, and any other tree selection
                // pastes into the selected path.
                if (device.IsDortatroDevice)
                {
                    // A Dortatro device is pasted into its DataFolderPath; any other tree
                    // selection is pasted into the selected path.
                    destPath = device.DataFolderPath;
                }
                else
                {
                    destPath = ucDirectoryTree.SelectedPath.FullName;
                }

                if (sourceFiles.Count == 1)
                {
                    DortatroFileMgmt.IsSingleFileOperation = true;
                }
                else if (sourceFiles.Count > 1)
                {
                    DortatroFileMgmt.IsSingleFileOperation = false;
                }

                Cursor.Current = Cursors.WaitCursor;
                DortatroFileMgmt.StartTransaction();

                List<DortatroFile> srcFilesProcessed = new List<DortatroFile>(sourceFiles.Count);
                foreach (DortatroFile file in sourceFiles)
                {
                    string targetPath = "";
                    if (editOperation == FileEditOperationType.CutNPaste)
                    {
                        targetPath = System.IO.Path.Combine(destPath, file.FullFileName);
                        // The comparison ignores case, so "C:\A\x.dat" and "c:\a\X.DAT" count as
                        // the same file. The files copied before this one stay copied.
                        if (string.Compare(file.FullPathName, targetPath, true) == 0)
                        {
                            MessageBox.Show(CommonStrings.Text_CannotMoveFileMsg + ": " + file, Application.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }

                    if (false == CopyToFolder(destPath, file, false))
                    {
                        break;
                    }

                    if (editOperation == FileEditOperationType.CutNPaste)
                    {
                        // Only cut operations record processed files; a plain copy records none.
                        srcFilesProcessed.Add(file);
                    }
                }
                // The caller's list is replaced. After a cut it holds only the files copied before
                // any break. After any other operation it is empty.
                sourceFiles = srcFilesProcessed;
            }
            catch
            {
                // Any exception makes the paste report false.
                return false;
            }
            finally
            {
                // The finally block also runs on the early return false and after exceptions,
                // closing the transaction and restoring the cursor.
                DortatroFileMgmt.EndTransaction();

                Cursor.Current = Cursors.Default;
            }

            return true;
        }

        #endregion Copy / Move Utility Code

        #region Files List related Methods

        /// <summary>
        /// Return opens the selected file, F5 refreshes the file lists, and Delete or Backspace
        /// deletes the selection.
        /// </summary>
        private void FilesList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OpenSelectedFile();
            }
            else if (e.KeyCode == Keys.F5)
            {
                RefreshFilesLists();
            }
            else if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                DeleteSelectedFiles();
            }
        }

        /// <summary>
        /// F5 in the directory tree refreshes only the tree.
        /// </summary>
        void ucDirectoryTree_KeyDown( object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                RefreshDirectoryTree();
            }
        }

        #endregion Files Lists related Methods

        #region Initialization and Setup code

        /// <summary>
        /// Sets up the control in a fixed order: broker, user settings, UI text, viewer services,
        /// device watcher, device events, tree contents, starting location, tabs, and then the
        /// default-folder control. The null-broker ArgumentException is raised inside the try, so
        /// the catch below turns it into a message box and the caller never sees it.
        /// </summary>
        public void Initialize(IXtServiceBroker broker)
        {
            try
            {
                if (null == broker)
                    throw new ArgumentException("Parameter cannot be null", "broker");

                m_xtBroker = broker;

                this.Dock = DockStyle.Fill;

                // read user config settings
                ReadUserConfigSettings();

                UpdateUIText();

                // Load Viwer Services
                LoadFileViewerServices();

                // Load Device Watcher/Controller
                LoadDeviceConnectionWatcherService();

                if (null != m_deviceWatcher)
                {
                    // Watcher events are subscribed before the current devices are listed.
                    m_deviceWatcher.DeviceAdded += new EventHandler<DeviceEventArgs>(DeviceController_DeviceAdded);
                    m_deviceWatcher.DeviceRemoved += new EventHandler<DeviceEventArgs>(DeviceController_DeviceRemoved);
                    m_deviceWatcher.DeviceChanged += new EventHandler<DeviceEventArgs>(DeviceController_DeviceChanged);

                    // Disk devices and then Dortatro devices are each added to the tree and to
                    // both the Copy To and Move To menus.
                    foreach (IDevice device in m_deviceWatcher.DiskDevices)
                    {
                        ucDirectoryTree.AddDevice(device);
                        // Add to Copy/Move To/menu list
                        AddToCopyList(device);
                        AddToMoveList(device);
                    }
                    foreach (IDevice device in m_deviceWatcher.DortatroDevices)
                    {
                        ucDirectoryTree.AddDevice(device);
                        // Add to Copy/Move To/menu list
                        AddToCopyList(device);
                        AddToMoveList(device);
                    }
                }
                // The tree is refreshed after all devices are added and before a location is
                // selected.
                ucDirectoryTree.Refresh();

                // If last browsed folder does not exist, clear the data so that directory tree control can use default location
                if (false == Directory.Exists(_lastFolderBrowsed))
                {
                    _lastFolderBrowsed = "";
                }

                // A connected Dortatro device takes priority over the last browsed folder.
                if (null != m_deviceWatcher && m_deviceWatcher.DortatroDevices.Count != 0)
                {
                    // Select default device (Dortatro Device data tab)
                    ucDirectoryTree.SelectDevice(m_deviceWatcher.DortatroDevices[0]);
                }
                // If last browsed folder exists, set it as tree control's data location
                else if (_lastFolderBrowsed != "")
                {
                    ucDirectoryTree.SetTreeToDir(_lastFolderBrowsed);
                }

                // The tabs follow whichever device the tree ended on after the selection above.
                ShowHideTabs(this.ucDirectoryTree.SelectedDevice);

                ucDefaultFolderUserCtrl.Initialize();
                // FolderSelected is subscribed only after the default-folder control has been
                // initialized.
                ucDefaultFolderUserCtrl.FolderSelected += new EventHandler<DefaultFolderSelectedEventArgs>( ucDefaultFolderUserCtrl_FolderSelected);
            }
            catch (Exception ex)
            {
                // Every start-up failure is handled here. A non-administrator is shown a
                // privileges warning, on the assumption that the failure came from missing rights.
                // An administrator is shown the error itself.
                AppDomain myDomain = Thread.GetDomain();
                // The principal policy is set so that Thread.CurrentPrincipal is a
                // WindowsPrincipal, which the cast on the next line needs.
                myDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
                WindowsPrincipal myPrincipal = (WindowsPrincipal)Thread.CurrentPrincipal;
                bool bAdmin = myPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
                if (false == bAdmin)
                {
                    MessageBox.Show(Properties.Resources.Text_App_AdminPrivWarning, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Collects every non-null IFileViewerService offered by the broker's providers and adds
        /// them to m_fileViewerServices.
        /// </summary>
        private void LoadFileViewerServices()
        {
            ReadOnlyCollection<IXtServiceProvider> providers =
                m_xtBroker.GetProvidersOf(typeof(IFileViewerService));

            IFileViewerService service;
            foreach (IXtServiceProvider provider in providers)
            {
                service = (IFileViewerService)provider.GetService(typeof(IFileViewerService));
                if (null != service)
                {
                    m_fileViewerServices.Add(service);
                }
            }
        }

        /// <summary>
        /// Keeps the first non-null watcher any provider returns. With no providers,
        /// m_deviceWatcher is left as it was, and Initialize checks it for null.
        /// </summary>
        private void LoadDeviceConnectionWatcherService()
        {
            ReadOnlyCollection<IXtServiceProvider> providers =
                m_xtBroker.GetProvidersOf(typeof(IDeviceConnectionWatcher));

            foreach (IXtServiceProvider provider in providers)
            {
                m_deviceWatcher = (IDeviceConnectionWatcher)provider.GetService(typeof(IDeviceConnectionWatcher));
                if (null != m_deviceWatcher)
                {
                    break;
                }
            }
        }

        #endregion Initialization and Setup code

        #region Public methods/property
        /// <summary>
        /// Exposes the control's menu strip to its host.
        /// </summary>
        public MenuStrip MenuStrip { get { return menuStrip1; } }

        #endregion Public methods/property

        #region Cleanup

        /// <summary>
        /// User settings are saved before any components are torn down. The device watcher is
        /// disposed whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            SaveUserConfigSettings();

            if( disposing && (components != null))
            {
                components.Dispose();
            }

            if (null != m_deviceWatcher)
            {
                m_deviceWatcher.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion Cleanup
    }
}
