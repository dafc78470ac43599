/*
 * Static helpers that move, rename, copy, delete and list files and folders for a Windows Forms
 * app, reporting most failures in message boxes and returning false rather than throwing. MoveFile
 * and CopyFile share static flags across calls, so a batch of moves is framed by StartTransaction,
 * then one call per file, then EndTransaction. A Yes to All answer in one overwrite prompt carries
 * over to later calls until either transaction method clears it. EndTransaction reports whether
 * any move in the batch did not happen. The last two methods turn strings into UTF-16 bytes and
 * back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace TALTANOR.Common
{
    public static class DortatroFileMgmt
    {
        /// <summary>
        /// Set when the user picks Yes to All in the multi-file overwrite prompt of MoveFile or
        /// CopyFile. While it is set, later overwrites in non-single operations go ahead without
        /// asking. Both transaction methods clear it.
        /// </summary>
        private static bool _yesToAllSelected = false;
        /// <summary>
        /// Set when a move is refused, declined or fails. Only MoveFile sets it, and only
        /// StartTransaction clears it.
        /// </summary>
        private static bool _selectedIndexUnChanged = false;
        /// <summary>
        /// Picks the overwrite prompt: true gives a plain Yes/No box, false gives the multi-file
        /// box that offers Yes to All. Within this class only RenameFile writes it, and it sets it
        /// to true.
        /// </summary>
        private static bool _isSingleFileOperation = false;

        #region Public Methods
        /// <summary>
        /// Call before a batch so that a Yes to All from an earlier batch cannot overwrite files
        /// unasked, and so that the failure flag read by EndTransaction starts clear.
        /// </summary>
        public static void StartTransaction()
        {
            _yesToAllSelected = false; //start from beginning
            _selectedIndexUnChanged = false;
        }

        /// <summary>
        /// Reports whether any move in the batch was refused, declined or failed. It clears
        /// YesToAll but leaves that result set until the next StartTransaction.
        /// </summary>
        public static bool EndTransaction()
        {
            _yesToAllSelected = false; //everytime start from beginning
            return _selectedIndexUnChanged;
        }

        public static bool IsSingleFileOperation
        {
            get { return _isSingleFileOperation; }
            set { _isSingleFileOperation = value; }
        }

        /// <summary>
        /// Keeps the file in its own folder and keeps its extension: the new name is to, a dot,
        /// then FileExtension, so renaming a file with extension txt to final gives final.txt
        /// beside it. The operation is marked as single, so an existing target gets a Yes/No
        /// prompt. The work is then handed to MoveFile, whose result and failure flag apply.
        /// </summary>
        public static bool RenameFile(DortatroFile file, string to)
        {
            string from = file.FullFileName;
            string oldDir = file.FileInfo.DirectoryName;

            string newFileName = to + "." + file.FileExtension;
            string newFullPath = Path.Combine(oldDir, newFileName);
            IsSingleFileOperation = true;
            return MoveFile(file, newFullPath);
        }

        /// <summary>
        /// A file that is not there is skipped silently. Attributes are reset to Normal first so
        /// that a read-only file can be deleted. A failure is shown in a message box and is not
        /// rethrown.
        /// </summary>
        public static void DeleteFile(DortatroFile file)
        {
            //try to delete it
            if (file.FileInfo.Exists)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    file.FileInfo.Attributes = FileAttributes.Normal;
                    file.FileInfo.Delete();
                }
                catch (Exception err)
                {
                      MessageBox.Show(err.Message, Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// DeleteFile catches its own errors, so a failing file shows its message and the loop goes
        /// on with the remaining files.
        /// </summary>
        public static void DeleteFiles(List<DortatroFile> files)
        {
            //try to delete it
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                foreach (DortatroFile file in files)
                {
                    DeleteFile(file);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// This function determines if a file exists in the new name.
        /// If yes, then it prompts user whether to overwrite or not. 
        /// If no, just rename.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="toPath"></param>
        public static bool MoveFile(DortatroFile file, string toPath)
        {
            // Each early return and each error still passes through finally, which puts the cursor
            // back.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                bool moveFile = false;

                // The compare ignores case, so a target that differs from the source only in
                // letter case is refused as the same path. That shows a message, sets the failure
                // flag and returns false.
                if (String.Compare(file.FullPathName, toPath, true) == 0)
                {
                    MessageBox.Show(CommonStrings.Text_CannotMoveFileMsg + ": " + file.Name, Application.ProductName, 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _selectedIndexUnChanged = true;
                    return false;
                }

                // A missing source throws below and lands in this method's own catch, which shows
                // the message, sets the failure flag and returns false.
                if (file.FileInfo.Exists)
                {
                    string targetFile;

                    targetFile = toPath;
                    if (!File.Exists(targetFile))
                        moveFile = true;
                    else
                    {
                        // Multi-file path: a Yes to All from earlier in the batch skips the
                        // prompt. Otherwise Yes moves this file once, Yes to All moves it and
                        // remembers the answer, and No or Cancel sets the failure flag and returns
                        // false.
                        if (!_isSingleFileOperation)
                        {
                            //for all other file management operation: user has already selected to overwrite for all.
                            if (_yesToAllSelected)
                            {
                                moveFile = true;
                            }
                            else
                            {
                                MultiFileOperationMessageBox msgBox = new MultiFileOperationMessageBox();
                                MessageBoxResult result = msgBox.ShowMessageDialog
                                    (CommonStrings.Text_FileAlreadyExists + Environment.NewLine + Environment.NewLine + targetFile,
                                    Application.ProductName);
                                switch (result)
                                {
                                    case MessageBoxResult.Yes:
                                        moveFile = true;
                                        break;
                                    case MessageBoxResult.YesToAll:
                                        moveFile = true;
                                        _yesToAllSelected = true; //select once and selected all
                                        break;
                                    case MessageBoxResult.No:
                                    case MessageBoxResult.Cancel:
                                        {
                                            _selectedIndexUnChanged = true;
                                            return false;
                                        }
                                }
                            }
                        }
                        else
                        {
                            // Single-file path: only Yes overwrites, and No counts as a refused
                            // move.
                            if (MessageBox.Show(CommonStrings.Text_FileAlreadyExists + Environment.NewLine + Environment.NewLine + targetFile,
                                Application.ProductName,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                moveFile = true;
                            }
                            else
                            {
                                _selectedIndexUnChanged = true;
                                return false;
                          
                            }
                        }
                    } 

                    if (moveFile)
                    {
                        // The existing target is deleted first because FileInfo.MoveTo throws when
                        // the destination already exists. The source's attributes are also reset
                        // to Normal before the move.
                        if (File.Exists(targetFile))
                        {
                            File.Delete(targetFile);
                        }
                        file.FileInfo.Attributes = FileAttributes.Normal;
                        file.FileInfo.MoveTo(targetFile);
                    }
                }
                else
                {
                    throw new Exception("Error moving the file '" + file.FullFileName + "' ");
                }
            }
            catch (Exception err)
            {
                  MessageBox.Show(err.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                _selectedIndexUnChanged = true;
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return true;
        }


        /// <summary>
        /// This function determines if a file exists in the new name.
        /// If yes, then it prompts user whether to overwrite or not. 
        /// If no, just copy.
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destFile"></param>
        public static bool CopyFile(string sourceFile, string destFile)
        {
            // Returns true when a copy was made. It returns false when the source is missing, when
            // the user declines, or when the copy throws. Unlike MoveFile, none of these cases set
            // the failure flag that EndTransaction reads.
            bool copied = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                copied = false;
                if (File.Exists(sourceFile))
                {
                    // Copying a file onto itself (an exact, case-sensitive string match) makes a
                    // numbered copy in the same folder instead. For report.txt it uses the first
                    // free name among Copy of report.txt, Copy (2) of report.txt, Copy (3) of
                    // report.txt and so on.
                    if (sourceFile == destFile)
                    {
                        string fileDir = Path.GetDirectoryName(destFile);
                        string baseName = Path.GetFileName(destFile);
                        string copyOf = "Copy of " + baseName;
                        int copyCount = 1;
                        while (File.Exists(fileDir + Path.DirectorySeparatorChar + copyOf))
                        {
                            copyCount++;
                            copyOf = "Copy (" + copyCount.ToString() + ") of " + baseName;
                        }
                        File.Copy(sourceFile, fileDir + Path.DirectorySeparatorChar + copyOf);
                    }
                    else
                    {
                        if (File.Exists(destFile))
                        {
                            // Same prompting as MoveFile: a Yes to All from earlier skips the box,
                            // and No or Cancel returns false. The single-file case asks Yes/No
                            // instead.
                            if (!_isSingleFileOperation)
                            {
                                //for all other file management operation: user has already selected to overwrite for all.
                                if (_yesToAllSelected)
                                {
                                    copied = true;
                                }
                                else
                                {
                                    MultiFileOperationMessageBox msgBox = new MultiFileOperationMessageBox();
                                    MessageBoxResult result = msgBox.ShowMessageDialog
                                        (CommonStrings.Text_FileAlreadyExists + Environment.NewLine + Environment.NewLine + destFile,
                                        Application.ProductName);
                                    switch (result)
                                    {
                                        case MessageBoxResult.Yes:
                                            copied = true;
                                            break;
                                        case MessageBoxResult.YesToAll:
                                            copied = true;
                                            _yesToAllSelected = true; //select once and selected all
                                            break;
                                        case MessageBoxResult.No:
                                        case MessageBoxResult.Cancel:
                                            {
                                                return false;
                                            }
                                    }
                                }
                            }
                            else
                            {
                                if (MessageBox.Show
                                    (CommonStrings.Text_FileAlreadyExists + Environment.NewLine + Environment.NewLine + destFile,
                                    Application.ProductName,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    copied = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            copied = true;
                        }
                        if (copied)
                        {
                            File.Copy(sourceFile, destFile, true); //overwrite if already exists.
                        }
                    }
                }
                else
                {
                    return false;
                }

            }
            catch (Exception err)
            {
                  MessageBox.Show(err.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return true;
        }

        public static List<DortatroFile> GetFiles(DirectoryInfo directoryInfo)
        {
            // Uses the full extension list kept on DortatroFile.
            return GetFiles(directoryInfo, DortatroFile.FILE_EXTENSIONS_ALL);
        }

        public static List<DortatroFile> GetFiles(DirectoryInfo directoryInfo, string[] searchPatterns)
        {
            List<DortatroFile> files = new List<DortatroFile>();
            foreach (string searchPattern in searchPatterns)
            {
                // A leading asterisk is added when it is missing, so jpg becomes *jpg and .jpg
                // becomes *.jpg. Each pattern is searched separately, so a file that matches two
                // patterns is added twice.
                string mySearchPattern = searchPattern;
                if (!mySearchPattern.StartsWith("*"))
                    mySearchPattern = mySearchPattern.Insert(0, "*");

                FileInfo[] filesInfo;
                try
                {
                    filesInfo = directoryInfo.GetFiles(mySearchPattern);
                }
                catch (UnauthorizedAccessException)
                {
                    // A folder that cannot be read adds nothing for this pattern, and the loop
                    // goes on.
                    filesInfo = new FileInfo[0];
                }
                catch (DirectoryNotFoundException)
                {
                    //does not exist, create one
                    String[] dirs = directoryInfo.FullName.Split('\\');
                    // A missing folder is created one level at a time. For C:\Data\Images the
                    // parts are C:, Data and Images. C: gets a separator so that Combine builds
                    // C:\Data and then C:\Data\Images, rather than a path relative to the drive's
                    // current folder.
                    if (dirs.Length >= 2)
                    {
                        String dirComp = dirs[0];
                        if (dirComp.EndsWith(":"))
                            dirComp += Path.DirectorySeparatorChar;
                        for (int i = 1; i < dirs.Length; i++)
                        {
                            dirComp = Path.Combine(dirComp, dirs[i]);
                            if (!Directory.Exists(dirComp))
                                Directory.CreateDirectory(dirComp);
                        }
                    }
                    // Returns at once with the files gathered so far, without searching the
                    // remaining patterns.
                    return files;
                }
                foreach (FileInfo fileInfo in filesInfo)
                {
                    files.Add(new DortatroFile(fileInfo.FullName));
                }
            }
            return files;
        }

        /// <summary>
        /// Returns true only when it created the folder. An existing folder or a failure shows a
        /// message and returns false.
        /// </summary>
        public static bool CreateNewDirectory(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    MessageBox.Show(CommonStrings.Text_FolderAlreadyExists, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception err)
            {
                  MessageBox.Show(err.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public static bool RenameDirectory(DirectoryInfo directory, string newName)
        {
            try
            {
                if (!directory.Exists)
                {
                    MessageBox.Show(CommonStrings.Text_FolderNotExist, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // A root folder has no parent, so a new name fails here and the error is shown. The
                // folder's own name (a cancelled rename dialog) is left to the check below.
                if (newName != directory.Name && directory.Parent.GetDirectories(newName).Length > 0)
                {
                    MessageBox.Show(CommonStrings.Text_FolderAlreadyExists, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                DirectoryInfo parent = directory.Parent;
                String parentPath = parent.FullName;
                String newPath = Path.Combine(parentPath, newName);
                // The folder's own name returns false here without a message.
                if (Directory.Exists(newPath))
                {
                    return false;
                }
                // Source and target share a parent, so MoveTo renames the folder in place. An
                // error from it is shown by the catch below.
                directory.MoveTo(newPath);
                return true;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// A missing folder returns false without any message.
        /// </summary>
        public static bool DeleteDirectory(string path)
        {
            DirectoryInfo directory = new DirectoryInfo(path);
            if (!directory.Exists)
            {
                return false;
            }
            return DeleteDirectory(directory);
        }

        /// <summary>
        /// Every file below is set to Normal first so that read-only files don't stop the recursive
        /// delete. Any failure is swallowed and returns false with no message.
        /// </summary>
        public static bool DeleteDirectory(DirectoryInfo directory)
        {
            try
            {
                SetDirectoryFileProperties(directory, FileAttributes.Normal);
                directory.Delete(true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Recurses into subfolders before handling the files of each folder. Only file attributes
        /// change; the folders' own attributes are left as they are.
        /// </summary>
        private static void SetDirectoryFileProperties(DirectoryInfo directory, FileAttributes attributes)
        {
            foreach (DirectoryInfo subDir in  directory.GetDirectories())
            {
                SetDirectoryFileProperties( subDir, attributes);
            }
            //then set file attribute
            foreach (FileInfo file in directory.GetFiles())
            {
                file.Attributes = attributes;
            }
        }

        /// <summary>
        /// Recursive copy with no prompts: existing target files are overwritten, and the Yes to
        /// All and single-file flags are not consulted. Errors are not caught, so they reach the
        /// caller.
        /// </summary>
        public static void CopyDirectory(string fromPath, string toPath)
        {
            if (!Directory.Exists(toPath))
                Directory.CreateDirectory(toPath);

            string[] fileSystemEntries = Directory.GetFileSystemEntries(fromPath);
            foreach (string entry in fileSystemEntries)
            {
                if (Directory.Exists(entry))
                {
                    string dirName = Path.GetFileName(entry);
                    string toDir = Path.Combine(toPath, dirName);
                    CopyDirectory(entry, toDir);
                }
                else
                {
                    string fileName = Path.GetFileName(entry);
                    string toFile = Path.Combine(toPath, fileName);
                    File.Copy(entry, toFile, true);
                }
            }
        }

        /// <summary>
        /// Only a refusal of access is turned into an empty array. Other errors, such as a missing
        /// folder, propagate.
        /// </summary>
        public static DirectoryInfo[] GetSubDirectories(DirectoryInfo directory)
        {
            try
            {
                return directory.GetDirectories();
            }
            catch (UnauthorizedAccessException)
            {
                return new DirectoryInfo[0];
            }
        }
       
        #endregion

        #region Private Methods
        /// <summary>
        /// UnicodeEncoding.GetBytes gives UTF-16 little-endian with no byte order mark, two bytes
        /// per character, so "AB" becomes four bytes.
        /// </summary>
        internal static byte[] ConvertStringToByteArray(String str)
        {
            UnicodeEncoding enc = new UnicodeEncoding();
            return enc.GetBytes(str);
        }

        /// <summary>
        /// Decodes UTF-16 and keeps the first run of text between NUL characters, which drops
        /// padding: bytes that decode to "\0\0AB\0CD" return "AB". An empty array, or one that is
        /// all NULs, gives String.Empty.
        /// </summary>
        internal static String ConvertByteArrayToString(byte[] byteArray)
        {
            UnicodeEncoding enc = new UnicodeEncoding();
            string padded = enc.GetString(byteArray);
            string[] split = padded.Split(new string[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length > 0)
                return split[0];
            return String.Empty;
        }

        #endregion
    }
}
