/*
 * Tests that drive the Data Manager module inside a real, shown Windows Forms window. The base
 * class builds the service broker with its four providers and puts the module's control and menu
 * strip on a form. It shows the form, initializes the module and creates an empty temporary
 * folder. Dispose closes the form, disposes the broker and deletes the folder with its contents.
 * The derived class seeds that folder before each test, then reaches private controls, fields and
 * handlers through the reflection helpers Get and Call. The assembly attribute below stops any two
 * tests from running at once, because they open windows and share temporary file paths.
 */
using System;
using System.Collections.Generic;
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
using TALTANOR.PrintService;
using TALTANOR.Viewer.ImageViewer;
using TALTANOR.Viewer.Interface;
using TALTANOR.Viewer.ScannerDataViewer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The Data Manager as TALTANOR's start joins it: the broker with the four providers, the
    /// module's control and menu bar in a window, InitializeModule; and a temporary folder.
    /// </summary>
    public abstract class DataManagerWindow : IDisposable
    {
        /// <summary>
        /// The field initializers run before the constructor body, so the broker exists when the
        /// module is built from it. The test at 94 shows that two of these four providers answer
        /// for IFileViewerService.
        /// </summary>
        protected readonly XtServiceBroker broker = new XtServiceBroker(new PrintServiceProvider(), new DortatroDeviceWatcherService(), new ImageViewerService(), new ScannerDataViewerService());
        protected readonly Form shell = new Form();
        protected readonly DataManagerModule module;
        protected readonly DataManagerMain main;
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens. xUnit builds a new instance for
        /// every test, so every test gets its own folder.
        /// </summary>
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "dm test " + Guid.NewGuid().ToString("N"));

        protected DataManagerWindow()
        {
            module = new DataManagerModule(broker);
            // 1000 by 700 gives the module's control and menu strip room to lay out.
            shell.ClientSize = new Size(1000, 700);
            // On the screen as a whole, which the print screen's capture needs under Mono.
            shell.StartPosition = FormStartPosition.Manual;
            shell.Location = Point.Empty;
            // The control and menu strip are added and the form is shown before InitializeModule.
            // Initialization therefore runs on controls whose window handles already exist, as at
            // the program's start.
            shell.Controls.Add(module.Control);
            shell.Controls.Add(module.MenuStrip);
            shell.Show();
            module.InitializeModule();
            // This cast throws InvalidCastException if the module's control is of any other type.
            main = (DataManagerMain)module.Control;
            // The folder is created last. If an earlier step throws, the instance never exists,
            // Dispose is never called and no folder is left behind.
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            shell.Dispose();
            broker.Dispose();
            // The recursive delete also removes the files that each test seeded or created.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Reads a private instance field by name. GetField with these flags does not see private
        /// fields declared on a base class. A wrong name gives null and then a
        /// NullReferenceException, and a wrong T gives an InvalidCastException.
        /// </summary>
        protected static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Invokes a private instance method by name. Overloads with the same name make GetMethod
        /// throw AmbiguousMatchException. An exception thrown inside the method arrives wrapped in
        /// a TargetInvocationException.
        /// </summary>
        protected static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }

    public class DataManagerTests : DataManagerWindow
    {
        public DataManagerTests()
        {
            // The file sizes follow the name lengths: engine.VSM is 1000 bytes, old.VSM 700 and
            // scope.VSC 900. Every file starts with two '@' bytes.
            foreach (string name in new[] { "engine.VSM", "old.VSM", "scope.VSC" })
            {
                byte[] data = new byte[name.Length * 100];
                data[0] = data[1] = (byte)'@';
                File.WriteAllBytes(Path.Combine(folder, name), data);
            }
            new DortatroFile(Path.Combine(folder, "engine.VSM")).SetHeaderInfo(2005, "Ford", "", "", "Good");
            new DortatroFile(Path.Combine(folder, "old.VSM")).SetHeaderInfo(1999, "Honda", "", "", "Bad");
            File.WriteAllBytes(Path.Combine(folder, "run.SPM"), new byte[5000]);
        }

        /// <summary>
        /// The private field is looked up again on every access rather than cached.
        /// </summary>
        private DirectoryTreeUserControl Tree { get { return Get<DirectoryTreeUserControl>(main, "ucDirectoryTree"); } }

        private ListView DataList { get { return Get<ListView>(Get<FilesListDortatroFiles>(main, "ucFilesListDortatroFiles"), "ucFilesListView"); } }

        /// <summary>
        /// Names come in the list's current display order, so the sort assertions below see what
        /// the user would see.
        /// </summary>
        private string[] DataNames { get { return DataList.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray(); } }

        [Fact]
        public void StartHandsTheModuleItsServicesAndShowsMenusTreeAndTabs()
        {
            Assert.Equal(2, broker.GetProvidersOf(typeof(IFileViewerService)).Count);
            // A type that no provider offers gives an empty list, not null.
            Assert.Empty(broker.GetProvidersOf(typeof(string)));
            Assert.Equal(2, Get<List<IFileViewerService>>(main, "m_fileViewerServices").Count);
            Assert.IsType<DortatroDeviceController>(Get<IDeviceConnectionWatcher>(main, "m_deviceWatcher"));

            Assert.Equal("Data Manager", module.Title);
            Assert.Equal(new[] { "File", "Edit", "Tools" }, module.MenuStrip.Items.Cast<ToolStripItem>().Select(item => item.Text));
            Assert.Contains(main.Controls.OfType<ToolStrip>(), strip => strip.Items.Count == 7);
            Assert.NotEmpty(Get<TreeView>(Tree, "ucTreeView").Nodes);
            Assert.Equal("Data", Get<TabPage>(main, "m_fileList_tabPage").Text);
        }

        [Fact]
        public void StartWithoutADeviceWatcherSetsUpTheDefaultFolderPanelAndAFailedStartSaysWhy()
        {
            using (DataManagerMain bare = new DataManagerMain())
            {
                // Initializing with a broker that has no providers shows no dialog, and the
                // default folder list is still filled.
                Assert.Empty(ScannerDataViewerTests.WhileClosingDialogs(() => bare.Initialize(new XtServiceBroker())));
                Assert.NotEmpty(Get<ListView>(Get<DefaultFolderUserCtrl>(bare, "ucDefaultFolderUserCtrl"), "m_folderList").Items);
            }

            // A null broker does not throw out of Initialize. It ends in exactly one dialog, whose
            // text is checked next.
            List<string> dialogs = ScannerDataViewerTests.WhileClosingDialogs(() => new DataManagerMain().Initialize(null));
            Assert.StartsWith("Parameter cannot be null", dialogs.Single());
        }

        [Fact]
        public void SelectingAFolderListsItsFilesWithHeadersAndPresetsSortedByAClickedColumn()
        {
            // Selecting the folder in the tree fills both the data list and the presets list.
            Tree.SetTreeToDir(folder);

            // Under Mono the selected path can end with a slash, so it is trimmed before
            // comparing.
            Assert.Equal(new DirectoryInfo(folder).FullName, Tree.SelectedPath.FullName.TrimEnd('/'));
            // Sorted here because the list's first order is not what this test checks.
            Assert.Equal(new[] { "engine", "old", "run" }, DataNames.OrderBy(name => name));
            ListViewItem engine = DataList.Items.Cast<ListViewItem>().Single(item => item.Text == "engine");
            Assert.Equal(new[] { "VSM", "2005", "Ford" }, new[] { engine.SubItems[1].Text, engine.SubItems[4].Text, engine.SubItems[5].Text });
            ListView presets = Get<ListView>(Get<FilesListPresets>(main, "ucFilesListPresets"), "ucFilesListView");
            Assert.Equal("scope", presets.Items.Cast<ListViewItem>().Single().Text);

            // Column 4 holds the year. The first click orders run (no year), old (1999), engine
            // (2005). A second click on the same column reverses that order, and clicking column 3
            // sorts by that column instead.
            Call(DataList, "OnColumnClick", new ColumnClickEventArgs(4));
            Assert.Equal(new[] { "run", "old", "engine" }, DataNames);
            Call(DataList, "OnColumnClick", new ColumnClickEventArgs(4));
            Assert.Equal(new[] { "engine", "old", "run" }, DataNames);
            Call(DataList, "OnColumnClick", new ColumnClickEventArgs(3));
            Assert.Equal(new[] { "old", "engine", "run" }, DataNames);
        }

        [Fact]
        public void TheFilesListGivesItsFilesAlsoThroughTheUntypedEnumerator()
        {
            Tree.SetTreeToDir(folder);

            FilesListDortatroFiles files = Get<FilesListDortatroFiles>(main, "ucFilesListDortatroFiles");
            // OfType goes through the non-generic IEnumerable, which is the path under test.
            Assert.Equal(new[] { "engine", "old", "run" }, files.OfType<DortatroFile>().Select(file => file.Name).OrderBy(name => name));
        }

        [Fact]
        public void ChoosingADefaultFolderMovesTheTreeThereAndMakesAMissingOne()
        {
            string deviceFolder = Path.Combine(folder, "SOLUS");

            // The handler is called directly with a null sender. Only the event args carry the
            // path.
            Call(main, "ucDefaultFolderUserCtrl_FolderSelected", null, new DefaultFolderSelectedEventArgs(deviceFolder));

            Assert.True(Directory.Exists(deviceFolder));
            Assert.Equal(deviceFolder, Tree.SelectedPath.FullName.TrimEnd('/'));
        }

        [Fact]
        public void ADriveThatComesAndGoesJoinsAndLeavesTheTree()
        {
            IDeviceConnectionWatcher watcher = Get<IDeviceConnectionWatcher>(main, "m_deviceWatcher");
            TreeView tree = Get<TreeView>(Tree, "ucTreeView");
            int drives = tree.Nodes.Count;

            // "/" always exists on the Unix hosts these tests run on. Removal is given a new
            // DriveInfo for the same root, so matching goes by drive, not by object identity.
            Call(watcher, "AddDevice", new DriveInfo("/"));
            Assert.Equal(drives + 1, tree.Nodes.Count);

            Call(watcher, "RemoveDevice", new DriveInfo("/"));
            Assert.Equal(drives, tree.Nodes.Count);
        }

        [Fact]
        public void HighlightingWithNoFolderClickedOrSelectedHighlightsNone()
        {
            // A fresh control that is not placed in any window, so no folder has been clicked or
            // selected.
            using (DirectoryTreeUserControl tree = new DirectoryTreeUserControl())
            {
                tree.HighlightRightClickSelectedPath();
                Assert.Null(tree.HighlightedDirectory);
            }
        }

        [Fact]
        public void RefreshReadsTheFolderAgain()
        {
            Tree.SetTreeToDir(folder);
            // The file is written after the folder was listed, so it can only appear through the
            // refresh.
            File.WriteAllBytes(Path.Combine(folder, "new.SPM"), new byte[10]);

            Get<ToolStripMenuItem>(main, "refreshToolStripMenuItem1").PerformClick();

            Assert.Contains("new", DataNames);
        }
    }
}
