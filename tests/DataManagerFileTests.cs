/*
 * Runs the Data Manager's file jobs end to end on its real controls. Each test gets a new
 * instance, so the constructor builds a fresh temporary tree (data, src, dst) holding three sample
 * files, loads the device list, points the unsaved data-folder setting at data and initializes the
 * module on a shown form. Dispose undoes all of this. Private members of DataManagerMain and its
 * controls are reached through Get and Call, and files are picked with Select. Modal dialogs are
 * answered by WhileClosingDialogs from ScannerDataViewerTests, whose returned strings the tests
 * compare with message texts.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DortaTro.XtFramework;
using TALTANOR.Common;
using TALTANOR.DataManagement;
using TALTANOR.DataManagement.VisualComponents;
using TALTANOR.DeviceManagement;
using TALTANOR.DeviceManagement.Interface;
using Xunit;
using static Tests.ScannerDataViewerTests;

namespace Tests
{
    /// <summary>
    /// The Data Manager's file jobs on temporary folders, through its menus, tool bars, dialogs and
    /// drop targets as InitializeComponent wires them; the PC data folder is the folder "data".
    /// </summary>
    public class DataManagerFileTests : IDisposable
    {
        /// <summary>
        /// The module gets this broker when it is built, and Dispose releases it after the form.
        /// </summary>
        private readonly XtServiceBroker broker = new XtServiceBroker(new DortatroDeviceWatcherService());
        private readonly Form shell = new Form();
        private readonly DataManagerMain main;
        /// <summary>
        /// A new GUID for each instance keeps each test's files apart and limits the recursive
        /// delete in Dispose to this tree.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dm-files-" + Guid.NewGuid().ToString("N"));
        private readonly string dataFolder;
        private readonly string src;
        private readonly string dst;

        public DataManagerFileTests()
        {
            dataFolder = Path.Combine(folder, "data");
            src = Path.Combine(folder, "src");
            dst = Path.Combine(folder, "dst");
            foreach (string path in new[] { dataFolder, src, dst })
            {
                Directory.CreateDirectory(path);
            }
            // A MODIS data file: stamp, year 2005, Ford, CMP Sensor, Good, the notes block, data.
            byte[] modis = new byte[3600];
            // The stamp sits in bytes 0 to 3 in the machine's byte order. Past the header values
            // the rest of the 3600 bytes stays zero.
            BitConverter.GetBytes(0x534C444D).CopyTo(modis, 0);
            // Four 32-bit values fill bytes 4 to 19. The edit test expects the dialog to open with
            // 2005, Ford, CMP Sensor and Good read from them.
            new[] { 26, 13, 5, 0 }.Select(BitConverter.GetBytes).SelectMany(b => b).ToArray().CopyTo(modis, 4);
            File.WriteAllBytes(Path.Combine(src, "engine.LSM"), modis);
            // A four-byte file that starts with two '@' characters. The notes tests save notes
            // into it and read them back, while the plain-text bad.VSM is expected to fail the
            // same save.
            File.WriteAllBytes(Path.Combine(src, "scope.VSM"), new byte[] { (byte)'@', (byte)'@', 1, 2 });
            File.WriteAllText(Path.Combine(src, "run.SPM"), "new run");

            // The device list, as TALTANOR's start puts it in place.
            Directory.CreateDirectory(Path.GetDirectoryName(DeviceSettings.ZippedDeviceSettingsFile));
            // The list is taken from beside the test assembly, whose CodeBase URI is turned into a
            // local path. Overwriting lets each test's constructor replace the copy the previous
            // test left.
            File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(typeof(DataManagerFileTests).Assembly.CodeBase).LocalPath), "TALTANORDeviceSettings.dat"), DeviceSettings.ZippedDeviceSettingsFile, true);
            // Loading the list here lets Device find the /media/SOLUS entry through
            // DeviceSettings.GetDevice.
            DeviceSettings.Settings.LoadDeviceSettings();
            // Set unsaved: Mono would write the group's other settings empty.
            Settings(CommonSettings)["str_application_data_folder"] = dataFolder;
            // The PC's data drive is "/" here, whose drive letter is empty (TALTANOR.exe.config).
            Settings(VisualComponentsSettings)["str_CDrive"] = "";

            // The control is added and the form shown before InitializeModule, so window handles
            // already exist when the module initializes and the tests' clicks, drops and dialogs
            // act on a showing form.
            DataManagerModule module = new DataManagerModule(broker);
            shell.ClientSize = new Size(1000, 700);
            shell.Controls.Add(module.Control);
            shell.Show();
            module.InitializeModule();
            // The module's own control is the target of every Get and Call below.
            main = (DataManagerMain)module.Control;
        }

        /// <summary>
        /// Runs after each test. The form and broker go first. Reload then drops the unsaved values
        /// set by the constructor and tests, so the next instance starts from the saved ones, and
        /// the folder tree is removed last.
        /// </summary>
        public void Dispose()
        {
            shell.Dispose();
            broker.Dispose();
            Settings(VisualComponentsSettings).Reload();
            Settings(CommonSettings).Reload();
            Directory.Delete(folder, true);
        }

        private const string CommonSettings = "TALTANOR.Common.Properties.CommonSettings";

        private const string VisualComponentsSettings = "TALTANOR.DataManagement.VisualComponents.Properties.Settings";

        /// <summary>
        /// Finds the settings class by name, first in the Data Manager's assembly and then in the
        /// one holding DortatroFile. It returns the instance behind the class's static Default
        /// property, the one the application code reads.
        /// </summary>
        private static ApplicationSettingsBase Settings(string type)
        {
            Type settings = typeof(DataManagerMain).Assembly.GetType(type) ?? typeof(DortatroFile).Assembly.GetType(type);
            return (ApplicationSettingsBase)settings.GetProperty("Default").GetValue(null);
        }

        /// <summary>
        /// Reads a non-public instance field of main by name and casts it to the requested control
        /// type.
        /// </summary>
        private T Get<T>(string field)
        {
            return (T)typeof(DataManagerMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
        }

        /// <summary>
        /// Invokes the first non-public instance method that has this name and as many parameters
        /// as there are arguments, without checking parameter types. Call(Tree, "OnDragOver",
        /// drag), for example, finds the one-parameter OnDragOver. Public methods are not searched.
        /// </summary>
        private object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        private DirectoryTreeUserControl Tree { get { return Get<DirectoryTreeUserControl>("ucDirectoryTree"); } }

        private FilesListDortatroFiles DataList { get { return Get<FilesListDortatroFiles>("ucFilesListDortatroFiles"); } }

        /// <summary>
        /// Shows the folder in the tree and clears the list's selection. Each named file is then
        /// selected through the one list entry with that FullFileName. With no names nothing is
        /// left selected, and a name listed zero or several times makes Single throw.
        /// </summary>
        private List<DortatroFile> Select(string path, params string[] names)
        {
            Tree.SetTreeToDir(path);
            DataList.SelectedIndices = new int[0];
            foreach (string name in names)
            {
                DataList.SelectFile(Enumerable.Range(0, DataList.Count).Select(i => DataList[i]).Single(file => file.FullFileName == name));
            }
            return DataList.SelectedFiles;
        }

        /// <summary>
        /// Setting DialogResult on a modally shown form closes it with that result, so the action
        /// answers whichever dialog it is handed.
        /// </summary>
        private static Action<Form> Answer(DialogResult result)
        {
            return dialog => dialog.DialogResult = result;
        }

        /// <summary>
        /// The item is found by its text among the drop-down's items, so exactly one PC Data Folder
        /// entry must be there.
        /// </summary>
        private ToolStripItem PcDataFolder(string dropDown)
        {
            return Get<ToolStripDropDownButton>(dropDown).DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "PC Data Folder");
        }

        /// <summary>
        /// The listed device /media/SOLUS, mounted at a folder of its own.
        /// </summary>
        private class Device : LicensedDevice, IDevice
        {
            /// <summary>
            /// The base drive is built over "/" and then redirected. The drive letter becomes the
            /// given folder and the volume name the listed one. LicensedDevice's private m_device
            /// is set by reflection to the loaded list entry for that name.
            /// </summary>
            public Device(string root) : base(new DriveInfo("/"))
            {
                m_driveLetter = root;
                m_volumeName = "/media/SOLUS";
                typeof(LicensedDevice).GetField("m_device", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, DeviceSettings.GetDevice(m_volumeName));
            }

            /// <summary>
            /// Hides the base member rather than overriding it. Because Device names IDevice again,
            /// a call through IDevice binds here if IDevice declares DataFolderPath. For the root
            /// folder/SOLUS this gives folder/SOLUS/DATA.
            /// </summary>
            public new string DataFolderPath { get { return Path.Combine(m_driveLetter, "DATA"); } }
        }

        [Fact]
        public void ADeviceStaysSelectedThroughRefreshAndDialogsAndItsFilesMoveToANewPcFolder()
        {
            string deviceData = Path.Combine(folder, "SOLUS", "DATA");
            Directory.CreateDirectory(deviceData);
            foreach (string name in new[] { "a.SPM", "b.SPM", "c.SPM" })
            {
                File.WriteAllText(Path.Combine(deviceData, name), name);
            }
            // The device's root is the SOLUS folder, so its data folder is the DATA folder just
            // filled.
            Device device = new Device(Path.GetDirectoryName(deviceData));
            Tree.AddDevice(device);

            Select(deviceData, "a.SPM");
            // After a refresh the same device object and the one selected file are expected, so
            // the delete that follows removes only a.SPM.
            Get<ToolStripMenuItem>("refreshToolStripMenuItem1").PerformClick();
            Assert.Same(device, Tree.SelectedDevice);
            Assert.Equal("a.SPM", DataList.SelectedFiles.Single().FullFileName);
            WhileClosingDialogs(() => Get<ToolStripButton>("m_toolStripBtn_DeleteFile").PerformClick(), Answer(DialogResult.Yes));
            Assert.Equal(new[] { "b.SPM", "c.SPM" }, Directory.GetFiles(deviceData).Select(Path.GetFileName).OrderBy(n => n));

            // A file moved off this device is expected in a subfolder of the data folder named
            // after the device, and the single dialog's text begins with that path.
            string pcFolder = Path.Combine(dataFolder, "SOLUS");
            Select(deviceData, "b.SPM");
            List<string> dialogs = WhileClosingDialogs(() => PcDataFolder("m_toolStripDropDownBtn_MoveTo").PerformClick(), Answer(DialogResult.Yes));
            Assert.StartsWith(pcFolder, dialogs.Single());
            Assert.Equal(new[] { "b.SPM" }, Directory.GetFiles(pcFolder).Select(Path.GetFileName));

            // An existing file of the same name in the PC folder makes the move ask first. Yes
            // replaces the old text with the device file's and leaves the device folder empty.
            File.WriteAllText(Path.Combine(pcFolder, "c.SPM"), "old");
            Select(deviceData, "c.SPM");
            dialogs = WhileClosingDialogs(() => PcDataFolder("m_toolStripDropDownBtn_MoveTo").PerformClick(), Answer(DialogResult.Yes));
            Assert.StartsWith(CommonStrings.Text_FileAlreadyExists, dialogs.Single());
            Assert.Equal("c.SPM", File.ReadAllText(Path.Combine(pcFolder, "c.SPM")));
            Assert.Empty(Directory.GetFiles(deviceData));
        }

        [Fact]
        public void CopyToThePcDataFolderAsksBeforeReplacingAFileThere()
        {
            // An older run.SPM in the data folder makes the copy ask. No keeps it, and a second
            // copy answered Yes replaces it while the source stays.
            File.WriteAllText(Path.Combine(dataFolder, "run.SPM"), "old run");
            Select(src, "run.SPM");

            List<string> dialogs = WhileClosingDialogs(() => PcDataFolder("m_toolStripDropDownBtn_CopyTo").PerformClick(), Answer(DialogResult.No));
            Assert.StartsWith(CommonStrings.Text_FileAlreadyExists, dialogs.Single());
            Assert.Equal("old run", File.ReadAllText(Path.Combine(dataFolder, "run.SPM")));

            Select(src, "run.SPM");
            WhileClosingDialogs(() => PcDataFolder("m_toolStripDropDownBtn_CopyTo").PerformClick(), Answer(DialogResult.Yes));
            Assert.Equal("new run", File.ReadAllText(Path.Combine(dataFolder, "run.SPM")));
            Assert.True(File.Exists(Path.Combine(src, "run.SPM")));
        }

        [Fact]
        public void CopyToThePcDataFolderTakesTheFilesOfADeviceWithAThreeLetterTrademarkedName()
        {
            string deviceData = Path.Combine(folder, "DVR", "DATA");
            Directory.CreateDirectory(deviceData);
            File.WriteAllText(Path.Combine(deviceData, "a.SPM"), "a");
            Device device = new Device(Path.GetDirectoryName(deviceData));
            // The field is set on DiskDrive, the type that declares it, giving the listed name a
            // "(TM)" suffix. The copy is then expected with no dialog, straight into the data
            // folder and not into a device subfolder.
            typeof(DiskDrive).GetField("m_volumeName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device, "DVR(TM)");
            Tree.AddDevice(device);

            Select(deviceData, "a.SPM");
            Assert.Empty(WhileClosingDialogs(() => PcDataFolder("m_toolStripDropDownBtn_CopyTo").PerformClick()));
            Assert.Equal("a", File.ReadAllText(Path.Combine(dataFolder, "a.SPM")));
        }

        [Fact]
        public void MoveToThePcDataFolderOfAnotherDriveTakesTheFilesThere()
        {
            Select(src, "run.SPM", "scope.VSM");
            // The handler takes the target drive from the item's Tag. This drive on "/", whose
            // letter the constructor set empty in str_CDrive, has the data folder as its PC data
            // folder.
            ToolStripMenuItem otherDrive = new ToolStripMenuItem { Tag = new DiskDrive(new DriveInfo("/")) };

            // The non-public handler is invoked with the menu item as sender, as a click would
            // pass it. No dialog is expected, and only engine.LSM stays in src.
            Assert.Empty(WhileClosingDialogs(() => Call(main, "MoveTo_Handler", otherDrive, EventArgs.Empty)));

            Assert.Equal(new[] { "run.SPM", "scope.VSM" }, Directory.GetFiles(dataFolder).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(new[] { "engine.LSM" }, Directory.GetFiles(src).Select(Path.GetFileName));
        }

        [Fact]
        public void YesToAllReplacesTheRestOfTheBatchWithoutAskingAgain()
        {
            foreach (string name in new[] { "a.SPM", "b.SPM" })
            {
                File.WriteAllText(Path.Combine(src, name), "new");
                File.WriteAllText(Path.Combine(dst, name), "old");
            }

            // Turning single-file mode off and opening a transaction makes the two copies one
            // batch, in which a conflict shows a MultiFileOperationMessageBox.
            DortatroFileMgmt.IsSingleFileOperation = false;
            DortatroFileMgmt.StartTransaction();
            List<string> dialogs = WhileClosingDialogs(() =>
            {
                DortatroFileMgmt.CopyFile(Path.Combine(src, "a.SPM"), Path.Combine(dst, "a.SPM"));
                DortatroFileMgmt.CopyFile(Path.Combine(src, "b.SPM"), Path.Combine(dst, "b.SPM"));
            }, dialog => ((MultiFileOperationMessageBox)dialog).Result = MessageBoxResult.YesToAll);
            DortatroFileMgmt.EndTransaction();

            // YesToAll on the first conflict also answers the second, so only one dialog appears
            // and b.SPM is still replaced.
            Assert.Single(dialogs);
            Assert.Equal("new", File.ReadAllText(Path.Combine(dst, "b.SPM")));
        }

        [Fact]
        public void DeleteRemovesTheSelectedFilesOnlyAfterYes()
        {
            Select(src, "run.SPM", "scope.VSM");
            // No leaves all three files in place. Later the same two files answered Yes are
            // removed after a single question covering both.
            WhileClosingDialogs(() => Get<ToolStripButton>("m_toolStripBtn_DeleteFile").PerformClick(), Answer(DialogResult.No));
            Assert.Equal(3, Directory.GetFiles(src).Length);

            Select(src, "run.SPM", "scope.VSM");
            List<string> dialogs = WhileClosingDialogs(() => Get<ToolStripButton>("m_toolStripBtn_DeleteFile").PerformClick(), Answer(DialogResult.Yes));

            Assert.Single(dialogs);
            Assert.Equal(new[] { "engine.LSM" }, Directory.GetFiles(src).Select(Path.GetFileName));
        }

        [Fact]
        public void EditWritesAModisHeaderAndNameAndRenamesOtherFiles()
        {
            Select(src, "engine.LSM");
            // An LSM file opens EditLabscopeFileDialog filled from its header. Clearing the year
            // is expected to store year 0, and the new name renames the file, so engine.LSM is
            // gone.
            WhileClosingDialogs(() => Get<ToolStripButton>("m_toolStripBtn_EditFile").PerformClick(), dialog =>
            {
                EditLabscopeFileDialog edit = (EditLabscopeFileDialog)dialog;
                Assert.Equal(new object[] { "2005", "Ford", "CMP Sensor", "Good" }, new[] { edit.m_YearComboBox, edit.m_MakeComboBox, edit.m_ComponentComboBox, edit.m_Condition_ComboBox }.Select(box => box.SelectedItem));
                edit.m_YearComboBox.SelectedIndex = -1;
                edit.m_MakeComboBox.SelectedItem = "Honda";
                edit.m_fileNameTextBox.Text = "idle";
                edit.DialogResult = DialogResult.OK;
            });

            IHeaderInfo header = new DortatroFile(Path.Combine(src, "idle.LSM")).GetHeaderInfo();
            Assert.Equal(new object[] { 0, "Honda", "CMP Sensor", "Good" }, new object[] { header.Year, header.Make, header.TestSensor, header.TestConditionResult });
            Assert.False(File.Exists(Path.Combine(src, "engine.LSM")));

            // An SPM file opens a RenameDialog instead, which renames the file and keeps its
            // content.
            Select(src, "run.SPM");
            WhileClosingDialogs(() => Get<ToolStripButton>("m_toolStripBtn_EditFile").PerformClick(), dialog =>
            {
                ((RenameDialog)dialog).m_NewFileName.Text = "run2";
                dialog.DialogResult = DialogResult.OK;
            });
            Assert.Equal("new run", File.ReadAllText(Path.Combine(src, "run2.SPM")));

            Select(src, "run2.SPM");
            // OK with the name unchanged ends with a message saying so, which is checked as the
            // last dialog text.
            List<string> dialogs = WhileClosingDialogs(() => Get<ToolStripButton>("m_toolStripBtn_EditFile").PerformClick(), Answer(DialogResult.OK));
            Assert.Equal("The file name has not changed.", dialogs.Last());
        }

        [Fact]
        public void EditRenamesAPresetWhileNoDataFileIsSelected()
        {
            // A copy of the MODIS file with the .LSC extension gives the presets tab its single
            // entry.
            File.Copy(Path.Combine(src, "engine.LSM"), Path.Combine(src, "engine.LSC"));
            // With no data file selected and the presets tab shown and selected, Edit acts on the
            // selected preset.
            Select(src);
            Call(main, "ShowPresetsTab");
            Get<TabControl>("m_tabPageContainer").SelectedTab = Get<TabPage>("m_presets_tabPage");
            FilesListPresets presets = Get<FilesListPresets>("ucFilesListPresets");
            presets.SelectFile(presets.Single());

            List<string> dialogs = WhileClosingDialogs(() => Get<ToolStripButton>("m_toolStripBtn_EditFile").PerformClick(), dialog =>
            {
                ((EditLabscopeFileDialog)dialog).m_fileNameTextBox.Text = "idle";
                dialog.DialogResult = DialogResult.OK;
            });

            // Only the edit dialog is expected, and the preset keeps its extension under the new
            // name.
            Assert.Single(dialogs);
            Assert.True(File.Exists(Path.Combine(src, "idle.LSC")));
        }

        [Fact]
        public void PasteCopiesAfterCopyAndMovesAfterCut()
        {
            ToolStripMenuItem edit = Get<ToolStripMenuItem>("editToolStripMenuItem1");
            ToolStripMenuItem cut = Get<ToolStripMenuItem>("cutToolStripMenuItem");
            ToolStripMenuItem paste = Get<ToolStripMenuItem>("pasteToolStripMenuItem1");
            // Opening and closing the Edit drop-down lets it update its items; the Enabled states
            // of Cut and Paste are read afterwards.
            Func<bool[]> openEdit = () =>
            {
                edit.ShowDropDown();
                edit.HideDropDown();
                return new[] { cut.Enabled, paste.Enabled };
            };
            // With the clipboard emptied, Paste only shows a message.
            Clipboard.Clear();
            Assert.Equal(new[] { "The clipboard holds no files to paste." }, WhileClosingDialogs(() => paste.PerformClick()));

            Select(src, "run.SPM");
            Get<ToolStripMenuItem>("copyToolStripMenuItem1").PerformClick();
            // With the tree on dst and nothing selected there, Cut is expected off and Paste on.
            // Pasting the copy leaves the file in both folders.
            Tree.SetTreeToDir(dst);
            Assert.Equal(new[] { false, true }, openEdit());
            paste.PerformClick();
            Assert.True(File.Exists(Path.Combine(dst, "run.SPM")));
            Assert.True(File.Exists(Path.Combine(src, "run.SPM")));

            Select(src, "scope.VSM");
            // With a file selected, Cut is expected on and Paste off. Cut followed by paste moves
            // the file out of src.
            Assert.Equal(new[] { true, false }, openEdit());
            cut.PerformClick();
            Tree.SetTreeToDir(dst);
            Assert.Equal(new[] { false, true }, openEdit());
            paste.PerformClick();
            Assert.True(File.Exists(Path.Combine(dst, "scope.VSM")));
            Assert.False(File.Exists(Path.Combine(src, "scope.VSM")));
        }

        [Fact]
        public void FilesDroppedOnATreeFolderMoveAndWithCtrlOnTheDefaultFolderPanelCopy()
        {
            // The list of selected DortatroFile objects itself becomes the drag data, as a drag
            // from the list would carry it.
            List<DortatroFile> files = Select(src, "run.SPM");
            TreeView treeView = (TreeView)Tree.GetType().GetField("ucTreeView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Tree);
            TreeNode dstNode = treeView.SelectedNode.Parent.Nodes.Cast<TreeNode>().Single(node => node.Text == "dst");
            // Drag positions are in screen coordinates, so a point two pixels inside the dst
            // node's top-left corner is converted to the screen.
            Point point = treeView.PointToScreen(dstNode.Bounds.Location + new Size(2, 2));
            // Key state 0, with no modifier pressed, makes this drop a move.
            DragEventArgs drag = new DragEventArgs(new DataObject(files), 0, point.X, point.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
            // DragOver runs before DragDrop, as during a real drag, so the effect is chosen before
            // the drop.
            Call(Tree, "OnDragOver", drag);
            Call(Tree, "OnDragDrop", drag);
            Assert.True(File.Exists(Path.Combine(dst, "run.SPM")));
            Assert.False(File.Exists(Path.Combine(src, "run.SPM")));

            DefaultFolderUserCtrl panel = Get<DefaultFolderUserCtrl>("ucDefaultFolderUserCtrl");
            ListView panelList = (ListView)panel.Controls[0];
            files = Select(src, "scope.VSM");
            point = panelList.PointToScreen(panelList.Items[0].Bounds.Location + new Size(2, 2));
            // Key state 8 is the Ctrl bit. It makes the drop on the panel's first entry a copy
            // into the data folder that leaves the source in place.
            drag = new DragEventArgs(new DataObject(files), 8, point.X, point.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
            Call(panel, "m_folderList_DragOver", panelList, drag);
            Call(panel, "m_folderList_DragDrop", panelList, drag);
            Assert.True(File.Exists(Path.Combine(dataFolder, "scope.VSM")));
            Assert.True(File.Exists(Path.Combine(src, "scope.VSM")));
        }

        [Fact]
        public void FilesDraggedInFromOutsideAreRefusedByTheDefaultFolderPanel()
        {
            // A list of paths in the FileDrop format, not DortatroFile objects; the panel is
            // expected to leave the effect at None.
            DataObject outside = new DataObject(DataFormats.FileDrop, new[] { Path.Combine(src, "run.SPM") });
            DefaultFolderUserCtrl panel = Get<DefaultFolderUserCtrl>("ucDefaultFolderUserCtrl");
            ListView panelList = (ListView)panel.Controls[0];
            Point point = panelList.PointToScreen(panelList.Items[0].Bounds.Location + new Size(2, 2));
            DragEventArgs drag = new DragEventArgs(outside, 0, point.X, point.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
            Call(panel, "m_folderList_DragOver", panelList, drag);
            Assert.Equal(DragDropEffects.None, drag.Effect);
        }

        [Fact]
        public void FoldersAreMadeRenamedAndDeletedButNotTheRoot()
        {
            Tree.SetTreeToDir(dst);
            // Closed with no name entered, the New Folder dialog makes nothing. Given a name, it
            // makes that folder under dst.
            Assert.Equal(new[] { "New Folder" }, WhileClosingDialogs(() => Get<ToolStripButton>("tsbCreateNewFolder").PerformClick()));
            Assert.Empty(Directory.GetDirectories(dst));
            WhileClosingDialogs(() => Get<ToolStripButton>("tsbCreateNewFolder").PerformClick(), dialog => ((NewFolderDialog)dialog).m_newFolderName.Text = "made");
            Assert.Equal(Path.Combine(dst, "made"), Directory.GetDirectories(dst).Single());

            // Rename reuses NewFolderDialog for the folder just made, which the tree is expected
            // to have selected.
            WhileClosingDialogs(() => Get<ToolStripButton>("tsbRenameFolder").PerformClick(), dialog => ((NewFolderDialog)dialog).m_newFolderName.Text = "renamed");
            Assert.Equal(Path.Combine(dst, "renamed"), Directory.GetDirectories(dst).Single());

            Tree.SetTreeToDir(Path.Combine(dst, "renamed"));
            WhileClosingDialogs(() => Get<ToolStripButton>("tsbDeleteFolder").PerformClick(), Answer(DialogResult.Yes));
            Assert.Empty(Directory.GetDirectories(dst));

            // At the root "/" both rename and delete refuse with a message, and only the text from
            // " cannot" onward is compared.
            Tree.SetTreeToDir("/");
            List<string> dialogs = WhileClosingDialogs(() =>
            {
                Get<ToolStripButton>("tsbRenameFolder").PerformClick();
                Get<ToolStripButton>("tsbDeleteFolder").PerformClick();
            });
            Assert.Equal(new[] { " cannot rename the root of a drive.", " cannot delete the root of a drive." }, dialogs.Select(text => text.Substring(text.IndexOf(" cannot"))));
        }

        [Fact]
        public void ToolsOptionsMakesTheChosenFolderTheDefaultDataFolder()
        {
            ApplicationSettingsBase common = Settings(CommonSettings);
            // Reload first, so saved holds the stored folder and not the constructor's unsaved
            // value.
            common.Reload();
            string saved = (string)common["str_application_data_folder"];
            // Each setting set to its value, so that Mono saves the group's other ones unchanged.
            foreach (SettingsProperty property in common.Properties)
            {
                common[property.Name] = common[property.Name];
            }

            // In the folder dialog the first child of the first tree node is chosen and OK
            // clicked. The test expects that to be the user's Personal folder.
            WhileClosingDialogs(() => Get<ToolStripMenuItem>("changeDefaultFolderPathToolStripMenuItem").PerformClick(), dialog =>
            {
                TreeView folders = dialog.Controls.OfType<TreeView>().Single();
                folders.SelectedNode = folders.Nodes[0].Nodes[0];
                dialog.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
            });
            // The saved value is put back before the assertion, so a failing assertion cannot
            // leave the chosen folder set.
            string chosen = CommonResources.ApplicationDataFolder;
            CommonResources.ApplicationDataFolder = saved;

            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), chosen);
        }

        [Fact]
        public void NotesAreSavedBySaveAndOnLeavingAChangedFile()
        {
            Select(src, "scope.VSM");
            TextBox notes = main.m_additionalNotes_textBox;
            notes.Text = "misfire at idle";
            // Save writes the notes into the file, and a new DortatroFile reads them back.
            Get<ToolStripButton>("m_toolStripBtn_SaveFile").PerformClick();
            Assert.Equal("misfire at idle", new DortatroFile(Path.Combine(src, "scope.VSM")).GetAdditionalInfo());

            notes.Text = "checked again";
            // Changing the notes and then leaving the folder asks once whether to save, and Yes
            // writes the new notes.
            List<string> dialogs = WhileClosingDialogs(() => Tree.SetTreeToDir(dst), Answer(DialogResult.Yes));
            Assert.Single(dialogs);
            Assert.Equal("checked again", new DortatroFile(Path.Combine(src, "scope.VSM")).GetAdditionalInfo());
        }

        [Fact]
        public void NotesThatCannotBeSavedStayUnsavedAndAHeaderEditKeepsTheNotes()
        {
            // For a file without a header the save fails with a message, Save stays enabled and
            // the file stays dirty.
            File.WriteAllText(Path.Combine(src, "bad.VSM"), "no header");
            Select(src, "bad.VSM");
            main.m_additionalNotes_textBox.Text = "misfire at idle";
            List<string> dialogs = WhileClosingDialogs(() => Get<ToolStripButton>("m_toolStripBtn_SaveFile").PerformClick(), Answer(DialogResult.OK));
            Assert.Equal(new[] { "The file could not be saved." }, dialogs);
            Assert.True(Get<ToolStripButton>("m_toolStripBtn_SaveFile").Enabled);
            Assert.True(DataList.SelectedFiles.Single().IsDirty);

            DortatroFile engine = new DortatroFile(Path.Combine(src, "engine.LSM")) { IsDirty = true };
            // Notes of 1501 characters are refused, and the file's unsaved state is kept.
            Assert.False(engine.SetAdditionalInfo(new string('x', 1501)));
            Assert.True(engine.IsDirty);

            DortatroFile scope = new DortatroFile(Path.Combine(src, "scope.VSM"));
            scope.SetAdditionalInfo("misfire at idle");
            // Writing the header after the notes is expected to leave the notes in place.
            Assert.True(scope.SetHeaderInfo(2005, "Ford", "", "", ""));
            Assert.Equal("misfire at idle", scope.GetAdditionalInfo());
        }

        [Fact]
        public void ACopyOrMoveThatFailsReportsFalse()
        {
            // Three failures are tried: a missing source, a target in a folder that does not
            // exist, and a move inside a transaction to that same target. Each call returns false.
            string noFolder = Path.Combine(folder, "missing", "run.SPM");
            bool[] done = new bool[3];
            List<string> dialogs = WhileClosingDialogs(() =>
            {
                done[0] = DortatroFileMgmt.CopyFile(Path.Combine(src, "gone.SPM"), Path.Combine(dst, "gone.SPM"));
                done[1] = DortatroFileMgmt.CopyFile(Path.Combine(src, "run.SPM"), noFolder);
                DortatroFileMgmt.StartTransaction();
                done[2] = DortatroFileMgmt.MoveFile(new DortatroFile(Path.Combine(src, "run.SPM")), noFolder);
            }, Answer(DialogResult.OK));

            Assert.Equal(new[] { false, false, false }, done);
            // The transaction still ends with true, and two dialogs are expected across the three
            // failures.
            Assert.True(DortatroFileMgmt.EndTransaction());
            Assert.Equal(2, dialogs.Count);
        }
    }
}
