/*
 * Runs the scanner data viewer end to end. It builds .spm and .pids files in the temp folder,
 * loads them through the controller's private LoadDataFile, and checks the result in the data
 * source, the display system and the Windows Forms controls. Tests that need a window start it
 * through ShowMainForm. Every modal dialog the viewer raises is closed by the timer in
 * WhileClosingDialogs, whose collected texts let the tests assert on error messages and titles.
 * Controls are reached by walking the control tree with Find, and private members by reflection.
 * Real user settings and the registry are read and written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DortaTro.Scanner.DataDisplay;
using DortaTro.Scanner.DataDisplay.Controls;
using DortaTro.Scanner.Graphs;
using DortaTro.ScannerDataViewer;
using Microsoft.Win32;
using Xunit;
using Settings = ScannerDataViewer.Properties.Settings;

namespace Tests
{
    [Collection("ScannerDataViewer")] // one viewer at a time: the tests share its settings and dialogs
    public class ScannerDataViewerTests
    {
        /// <summary>
        /// Three PIDs whose index attributes (1, 0, 2) are out of document order. The break list
        /// mixes a non-number and a negative value with the valid positions 3 and 1. The Battery
        /// PID's second sample carries a stringValue that should replace its number as text.
        /// </summary>
        private const string Pids =
            "<pids-collection breakAtSamples='3, x, -2, 1'>" +
            "<pid name='Vehicle speed' index='1' default-units='SpeedMiles'><sample>0</sample><sample>5</sample><sample>12</sample><sample>20</sample></pid>" +
            "<pid name='Brake switch' index='0'><options-list><option>OFF</option><option>ON</option></options-list><sample>0</sample><sample>1</sample><sample>1</sample><sample>0</sample></pid>" +
            "<pid name='Battery' index='2'><sample>12.5</sample><sample stringValue='LOW'>11.25</sample><sample>13</sample><sample>14</sample></pid>" +
            "</pids-collection>";

        [Fact]
        public void StartingWithAnSpmFileShowsItsPidsAsTextAndGraphs()
        {
            // Three frames of converted text, each a number followed by its units, so the loader
            // must split "800 rpm" into 800 and "rpm".
            string file = WriteFile("run1.spm", Spm(1, 0, 4, "Engine speed", "800 rpm", "850 rpm", "900 rpm"));
            ApplicationController controller = Controller();
            DataWorkspace workspace = new DataWorkspace();
            // The workspace is initialised before loading so its list view and graphs exist when
            // DataFileLoaded fires.
            workspace.Initialise(controller);
            bool loaded = false;
            controller.DataFileLoaded += delegate { loaded = true; };

            Load(controller, file);

            // The title and platform come from the header that Spm writes; only the title field is
            // filled there.
            Assert.True(loaded);
            Assert.Equal("Test car", controller.DataSource.GetDataSetAttribute("Title"));
            Assert.Equal("ShopStream", controller.DataSource.GetDataSetAttribute("Originating Data Platform"));
            DataItem item = controller.DataSource.Items.Single();
            Assert.Equal(new[] { 800.0, 850, 900 }, item.Samples);
            Assert.Equal("rpm", item.Units);
            // The test expects an interval of 2 for this three-sample file.
            Assert.Equal(2, controller.DataDisplaySystem.DataDisplayInterval);
            ListView text = Find<ListView>(workspace).Single();
            // The first list row holds the name, the number without its units, and the units as
            // separate sub-items.
            Assert.Equal(new[] { "Engine speed", "800", "rpm" }, text.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            Assert.Equal("Engine speed", Find<ScannerAppGraph>(workspace).First().DataSource.DataSourceName);
        }

        [Fact]
        public void StartingWithNoFilePromptsForOne()
        {
            List<string> dialogs = null;
            MainForm form = ShowMainForm(out dialogs);
            try
            {
                // With no file given, the last startup dialog must be the open-file prompt, and
                // the data source stays empty.
                Assert.StartsWith("Open - ", dialogs.Last());
                Assert.Equal(0, ControllerOf(form).DataSource.SampleCount);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void LoadOpensAPidsFileWithItsOptionsHybridTextsAndBreaks()
        {
            ApplicationController controller = Controller();

            // The loader picks the .pids format by the extension, since the content is XML.
            Load(controller, WriteFile("run2.pids", Encoding.UTF8.GetBytes(Pids)));

            IList<DataItem> items = controller.DataSource.Items;
            // Items come out ordered by their index attribute, not by document order.
            Assert.Equal(new[] { "Brake switch", "Vehicle speed", "Battery" }, items.Select(i => i.Name));
            Assert.Equal("ON", items[0].GetText(1));
            // default-units SpeedMiles is shown as "MPH".
            Assert.Equal("MPH", items[1].Units);
            Assert.Equal("LOW", items[2].GetText(1));
            // From the break list '3, x, -2, 1', only 3 and 1 survive as visible markers, in their
            // listed order; 'x' and '-2' are dropped.
            Assert.Equal(new[] { 3, 1 }, controller.DataDisplaySystem.GetGraphPropertiesFor(1).Markers.Where(m => m.Visible).Select(m => m.Position));
        }

        [Theory]
        [InlineData("missing.spm", null, "The application cannot find the file ")]
        [InlineData("notes.txt", "x", " cannot read .txt files.")]
        [InlineData("version2.spm", "\u0002", "Error opening file\nOnly version 1 SPM files can be read.")]
        [InlineData("cut.spm", "\u0001", "Unable to read beyond the end of the stream.")]
        public void LoadShowsTheErrorAndLeavesNoData(string name, string content, string message)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            // Deleting first ensures the missing.spm case really has no file, and that the other
            // cases start from fresh content.
            File.Delete(file);
            if (content != null)
            {
                File.WriteAllText(file, content);
            }
            ApplicationController controller = Controller();
            // A one-sample file is loaded first, so the test can tell whether a failed load kept
            // or cleared the previous data.
            Load(controller, WriteFile("run3.spm", Spm(1, 0, 2, "Rpm", "800")));

            List<string> dialogs = WhileClosingDialogs(() => Load(controller, file));

            Assert.Contains(message, dialogs.Single());
            // A missing file leaves the earlier data (1 sample). An unreadable one (wrong
            // extension, version 2, or a file cut after the version byte) clears it to 0.
            Assert.Equal(content == null ? 1 : 0, controller.DataSource.SampleCount);
        }

        [Fact]
        public void ViewMenuSwitchesTheWorkspaceAndItsCheck()
        {
            List<string> dialogs;
            MainForm form = ShowMainForm(out dialogs);
            try
            {
                Load(ControllerOf(form), WriteFile("run4.spm", Spm(1, 0, 3, "Rpm", "800", "900")));
                // The second top-level menu holds the view modes; every drop-down entry is cast to
                // ToolStripMenuItem, so a separator there would break this line.
                ToolStripMenuItem[] modes = ((ToolStripMenuItem)form.MainMenuStrip.Items[1]).DropDownItems.Cast<ToolStripMenuItem>().ToArray();
                SplitContainer split = Find<SplitContainer>(form).Single();

                // Text-only collapses the graph panel (Panel2). The second mode collapses the text
                // panel (Panel1) and must reopen Panel2.
                modes[0].PerformClick();
                Assert.Equal(DataViewMode.TextOnly, ControllerOf(form).DataDisplaySystem.DataViewMode);
                Assert.True(split.Panel2Collapsed);
                modes[1].PerformClick();
                Assert.True(split.Panel1Collapsed);
                Assert.False(split.Panel2Collapsed);
                // Only the clicked mode stays checked.
                Assert.Equal(new[] { false, true, false }, modes.Select(m => m.Checked));
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void PropertiesDialogChangesTheSharedAndOneGraphsProperties()
        {
            ApplicationController controller = Controller();
            Load(controller, WriteFile("run5.spm", Spm(1, 0, 3, "Rpm", "800", "900")));
            DataDisplaySystem system = controller.DataDisplaySystem;

            // int.MinValue asks for the dialog of the shared properties. Its first numeric box
            // sets the number of graphs and its only check box sets the grid.
            WhileClosingDialogs(() => controller.ShowPropertiesDialog(null, system, int.MinValue), dialog =>
            {
                Find<NumericUpDown>(dialog).First().Value = 3;
                Find<CheckBox>(dialog).Single().Checked = false;
                ((Button)dialog.AcceptButton).PerformClick();
            });
            // Index 0 opens the dialog for the first graph, titled with that PID's name. Its
            // buttons show colours through BackColor.
            List<string> titles = WhileClosingDialogs(() => controller.ShowPropertiesDialog(null, system, 0), dialog =>
            {
                // The button currently showing the shared plot colour is recoloured. The test
                // expects that to override only graph 0, not the shared value.
                Find<Button>(dialog).First(b => b.BackColor == system.SharedGraphProperties.GetColor(GraphPropertiesOptions.PlotColor)).BackColor = Color.Blue;
                // The sixth button is expected to be graph 0's Marker2 colour.
                Find<Button>(dialog).ElementAt(5).BackColor = Color.Fuchsia;
                ((Button)dialog.AcceptButton).PerformClick();
            });

            Assert.Equal(3, system.NumberOfGraphs);
            Assert.False(system.SharedGraphProperties.DisplayGrid);
            Assert.Equal("Graph Properties - Rpm", titles.Single());
            Assert.Equal(Color.Blue, system.GetGraphPropertiesFor(0).GetColor(GraphPropertiesOptions.PlotColor));
            Assert.NotEqual(Color.Blue, system.SharedGraphProperties.GetColor(GraphPropertiesOptions.PlotColor));
            Assert.Equal(Color.Fuchsia, system.GetGraphPropertiesFor(0).GetColor(GraphPropertiesOptions.Marker2));
            // A colour graph 0 never overrode still follows the shared properties: setting the
            // shared background to Navy shows up in graph 0.
            system.SharedGraphProperties.SetColor(GraphPropertiesOptions.BackgroundColor, Color.Navy);
            Assert.Equal(Color.Navy, system.GetGraphPropertiesFor(0).GetColor(GraphPropertiesOptions.BackgroundColor));
        }

        [Fact]
        public void HelpShowsContentsAndAboutWithTheProgramsVersion()
        {
            List<string> dialogs;
            MainForm form = ShowMainForm(out dialogs);
            try
            {
                // The fourth top-level menu is Help. Entry 0 opens the contents message and entry
                // 2 the About dialog.
                ToolStripItemCollection help = ((ToolStripMenuItem)form.MainMenuStrip.Items[3]).DropDownItems;
                string about = null;

                dialogs = WhileClosingDialogs(() => help[0].PerformClick());
                WhileClosingDialogs(() => help[2].PerformClick(), dialog => about = Find<Label>(dialog).Single().Text);

                Assert.Equal("Please consult the ShopStream Connect user's manual for more information.", dialogs.Single());
                // The About label must carry the running executable's file version.
                Assert.StartsWith("ShopStream Connect Scanner DataViewer version " + FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion, about);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void WindowAndGraphSettingsPersistAcrossRuns()
        {
            List<string> dialogs;
            MainForm form = ShowMainForm(out dialogs);
            // A viewer started now reads what this one saved as it started.
            Settings.Default.Reload();
            // Startup itself saves the settings, so a reload already shows the red cursor colour.
            Assert.Equal(Color.Red.ToArgb(), Settings.Default.GraphCursorColor.ToArgb());
            ApplicationController controller = ControllerOf(form);
            form.Location = new Point(100, 120);
            controller.DataDisplaySystem.NumberOfGraphs = 2;
            controller.DataDisplaySystem.GraphColumns = 2;
            controller.DataDisplaySystem.SharedGraphProperties.SetColor(GraphPropertiesOptions.BackgroundColor, Color.Navy);
            // Closing saves the location, graph count, columns and shared colour. The reload makes
            // the second window read them from storage rather than from memory.
            form.Close();
            Settings.Default.Reload();

            form = ShowMainForm(out dialogs);
            try
            {
                controller = ControllerOf(form);
                // ToArgb is compared because a stored colour and a Color constant can be unequal
                // as Color values even when their ARGB matches.
                Assert.Equal(new Point(100, 120), form.Location);
                Assert.Equal(2, controller.DataDisplaySystem.NumberOfGraphs);
                Assert.Equal(2, controller.DataDisplaySystem.GraphColumns);
                Assert.Equal(Color.Navy.ToArgb(), controller.DataDisplaySystem.SharedGraphProperties.GetColor(GraphPropertiesOptions.BackgroundColor).ToArgb());
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void StartRegistersTheFileTypes()
        {
            // Initialising a controller writes the file associations to HKEY_CLASSES_ROOT. This
            // needs the right to write there, and it changes the machine.
            Controller();

            Assert.Equal("ScannerDataFile", Registry.ClassesRoot.OpenSubKey(".pids").GetValue(null));
            using (RegistryKey type = Registry.ClassesRoot.OpenSubKey("ScannerDataFile"))
            {
                Assert.Equal(Application.ExecutablePath + ",0", type.OpenSubKey("DefaultIcon").GetValue(null));
                // The open command quotes both the executable path and %1, so paths with spaces
                // reach the viewer as one argument each.
                Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", type.OpenSubKey("shell\\open\\command").GetValue(null));
            }
        }

        [Fact]
        public void SpmSamplesStartAtTheStartFrameAndSplitNumbersUnitsAndTexts()
        {
            ApplicationController controller = Controller();

            Load(controller, WriteFile("run6.spm", Spm(1, 1, 5, "Voltage", "-1.5 V", "2 V", "10.25 V")));

            DataItem item = controller.DataSource.Items.Single();
            Assert.Equal(new[] { 2, 10.25, -1.5 }, item.Samples);
            Assert.Equal("V", item.Units);
            Load(controller, WriteFile("run7.spm", Spm(1, 0, 3, "Door", "OPEN", "SHUT")));
            item = controller.DataSource.Items.Single();
            Assert.Equal(new[] { 0.0, 1 }, item.Samples);
            Assert.Equal("SHUT", item.GetText(1));
        }

        [Fact]
        public void PidsFileWithAnUnknownElementFailsToLoad()
        {
            // The limit element is not a known child of pid, so the loader must reject the file.
            string file = WriteFile("bad.pids", Encoding.UTF8.GetBytes("<pids-collection><pid name='A' index='0'><limit>1</limit></pid></pids-collection>"));

            // Calling the loader directly, rather than through the controller, lets the exception
            // surface instead of becoming a dialog.
            Exception error = Assert.Throws<ApplicationException>(() => new DortaTro.ScannerDataViewer.DataLoaders.PidsDataLoader().Load(file));

            Assert.Equal("Unable to load Pids from XML", error.Message);
            Assert.Contains("Unexpected node limit", error.InnerException.Message);
        }

        /// <summary>
        /// A controller must be initialised before it loads files or shows dialogs; every test
        /// builds its own this way.
        /// </summary>
        internal static ApplicationController Controller()
        {
            ApplicationController controller = new ApplicationController();
            controller.Initialise();
            return controller;
        }

        private static ApplicationController ControllerOf(MainForm form)
        {
            // The form keeps its controller in the private field "controller"; renaming that field
            // breaks these tests at run time.
            return (ApplicationController)typeof(MainForm).GetField("controller", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        internal static void Load(ApplicationController controller, string file)
        {
            // LoadDataFile is private. An exception it throws reaches the caller wrapped in a
            // TargetInvocationException, but the tests expect it to report failures as dialogs
            // instead.
            typeof(ApplicationController).GetMethod("LoadDataFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controller, new object[] { file });
        }

        /// <summary>
        /// Shows the main window as the program starts it; the dialogs it opens on the way (the
        /// runner's own arguments, the open-file prompt) are closed and their texts returned.
        /// </summary>
        private static MainForm ShowMainForm(out List<string> dialogs)
        {
            MainForm form = new MainForm();
            dialogs = WhileClosingDialogs(() =>
            {
                form.Show();
                // Pumping messages for about one second (20 rounds of 50 ms) gives the form time
                // to raise its startup dialogs while the closing timer runs.
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
            });
            return form;
        }

        /// <summary>
        /// Runs the action; each modal dialog it opens is handed to answer (or closed) and its
        /// message, or its title, is returned.
        /// </summary>
        internal static List<string> WhileClosingDialogs(Action action, Action<Form> answer = null)
        {
            List<string> texts = new List<string>();
            // A Windows Forms timer ticks on the UI thread. A modal dialog runs its own message
            // loop, so the ticks still arrive while action is blocked inside ShowDialog or
            // MessageBox.Show.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // ToList takes a snapshot, because closing a dialog removes it from
                    // Application.OpenForms during the loop.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        // A form with a private msgbox_text field reports that text; any other
                        // dialog reports its title.
                        texts.Add(message != null ? (string)message.GetValue(dialog) : dialog.Text);
                        if (answer != null)
                        {
                            // The answer callback runs before Close, so it can set controls or
                            // click the accept button while the dialog is still live.
                            answer(dialog);
                        }
                        dialog.Close();
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        /// <summary>
        /// Searches depth-first and lazily in pre-order, also descending into controls that match,
        /// so nested matches are found too.
        /// </summary>
        internal static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T grandChild in Find<T>(child))
                {
                    yield return grandChild;
                }
            }
        }

        internal static string WriteFile(string name, byte[] content)
        {
            // An existing file of the same name in the temp folder is overwritten.
            string file = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllBytes(file, content);
            return file;
        }

        /// <summary>
        /// A little-endian SPM file with one PID; its converted values fill the frames from 0.
        /// </summary>
        private static byte[] Spm(byte version, byte startFrame, byte endFrame, string pidName, params string[] converted)
        {
            // Layout in order: version byte and a zero byte, a short 4, a 120-byte title, zero
            // padding, a 7-byte block carrying the start and end frames, a 42-byte PID name, 230
            // frame numbers, 230 converted-text fields of 41 bytes, and trailing padding. For
            // example, Spm(1, 1, 5, "Voltage", "-1.5 V", "2 V", "10.25 V") fills frames 0 to 2,
            // and the test expects the samples 2, 10.25, -1.5: reading begins at frame 1 and frame
            // 0 comes last.
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(new byte[] { version, 0 });
            writer.Write((short)4);
            writer.Write(Field("Test car", 120));
            writer.Write(new byte[1500 + 2 + 2 + 4 + 4 + 2]);
            writer.Write(new byte[129]);
            writer.Write(new byte[] { 1, 0, 0, 0, startFrame, endFrame, 0 });
            writer.Write(Field(pidName, 42));
            for (int frame = 0; frame < 230; frame++)
            {
                writer.Write(frame);
            }
            for (int frame = 0; frame < 230; frame++)
            {
                // Frames without a converted value get an all-zero field.
                writer.Write(Field(frame < converted.Length ? converted[frame] : string.Empty, 41));
            }
            writer.Write(new byte[4 + 230 + 4 + 4 + 41 + 41]);
            return stream.ToArray();
        }

        internal static byte[] Field(string text, int length)
        {
            byte[] field = new byte[length];
            // Text is written as ASCII into a zero-padded field. Text longer than length makes
            // GetBytes throw an ArgumentException.
            Encoding.ASCII.GetBytes(text, 0, text.Length, field, 0);
            return field;
        }
    }
}
