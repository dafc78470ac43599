/*
 * Loads small .scm files written here, in version 1 and in the MDLS layout of later versions, and
 * checks what the viewer makes of them. It covers scaled and converted samples, texts drawn from
 * lists, item tables, hybrid ranges and times, break samples, the trigger marker, and the errors
 * for unreadable files. Scm serialises the Pid descriptions in the order the loader reads them:
 * file header, then every PID header, then every PID's sample block. Most tests go through
 * ApplicationController using the shared helpers in ScannerDataViewerTests. The last test calls
 * ScmDataLoader directly, to read its break and trigger state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DortaTro.Scanner.DataDisplay;
using DortaTro.ScannerDataViewer;
using DortaTro.ScannerDataViewer.DataLoaders;
using Xunit;
using static Tests.ScannerDataViewerTests;

namespace Tests
{
    /// <summary>
    /// ScannerDataViewer's .scm loader on small version 1 and MDLS files written here; every sample
    /// goes through the VCSConversions stand-in.
    /// </summary>
    [Collection("ScannerDataViewer")]
    public class ScmLoaderTests
    {
        /// <summary>
        /// Written as a sample, this value marks a break: the loader records its index and, as the
        /// tests expect, shows the previous sample there (0 if it is first).
        /// </summary>
        private const int Break = 0x11AA11AA;

        [Fact]
        public void LoadShowsAVersion1FilesConvertedValuesTextsTriggerAndBreaks()
        {
            ApplicationController controller = Controller();

            // Trigger position 2, with a break sample at index 2 in the first PID.
            Load(controller, WriteFile("run1.scm", Scm(1, 2,
                new Pid { Name = "Engine speed (rpm)", Units = "rpm", Samples = new[] { 800, 850, Break, 900, 950, 1000 } },
                new Pid { Name = "Coolant (C)", Type = 0x0100, Units = "C", AlternateUnits = "F", Decimals = 1, Samples = new[] { 905, 910, 915, 920, 925, 930 } },
                new Pid { Name = "Brake switch", Type = 3, Units = "OFF,ON", Samples = new[] { 0, 1, 1, 0, 1, 0 } },
                new Pid { Name = "Gear", Type = 21, Items = new[] { "PARK", "REVERSE", "NEUTRAL", "DRIVE" }, Samples = new[] { 0, 1, 2, 3, 3, 2 } },
                new Pid { Name = "Run time", Type = 16, Samples = new[] { 59, 60, 61, 3600, 3661, 7322 } })));

            IList<DataItem> items = controller.DataSource.Items;
            Assert.Equal("Test car", controller.DataSource.GetDataSetAttribute("Title"));
            // The break at index 2 repeats the 850 before it.
            Assert.Equal(new[] { 800.0, 850, 850, 900, 950, 1000 }, items[0].Samples);
            Assert.Equal("rpm", items[0].Units);
            // With one decimal, 905 reads as 90.5.
            Assert.Equal(new[] { 90.5, 91, 91.5, 92, 92.5, 93 }, items[1].Samples);
            Assert.Equal("90.5", items[1].GetText(0));
            // Type 3 takes its texts from the comma-separated units, "OFF,ON", so sample 1 reads
            // "ON".
            Assert.Equal("ON", items[2].GetText(1));
            // Type 21 takes its texts from the item table: sample 2 is "NEUTRAL".
            Assert.Equal("NEUTRAL", items[3].GetText(2));
            // Type 16 formats seconds as hours, minutes and seconds: 3661 is 1 h, 1 min and 1 s,
            // so "01:01:01".
            Assert.Equal("01:01:01", items[4].GetText(4));
            // Trigger position 2 and the break at index 2 are expected to give visible markers at
            // 4 and 2.
            Assert.Equal(new[] { 4, 2 }, VisibleMarkers(controller));
        }

        [Fact]
        public void LoadShowsAVersion7FilesNamesHybridTextsAndAlternateUnits()
        {
            ApplicationController controller = Controller();

            // A .scp file goes through the same loader, and a valid version 7 file must raise no
            // dialog.
            Assert.Empty(ScannerDataViewerTests.WhileClosingDialogs(() => Load(controller, WriteFile("run2.scp", Scm(7, -1,
                new Pid { Name = "Throttle (%)", Units = "%", Hybrids = new[] { "CLOSED", "WIDE OPEN" }, Samples = new[] { 0, 50, 97 } },
                new Pid { Name = "Speed (MPH)", Units = "km/h", AlternateUnits = "MPH", Samples = new[] { 0, 100, 161 } })))));

            IList<DataItem> items = controller.DataSource.Items;
            Assert.Equal(new[] { "Throttle (%)", "Speed (MPH)" }, items.Select(item => item.Name));
            // Hybrid ranges are 0 to 5 and 95 to 100. Sample 0 falls in the first and reads
            // "CLOSED", 50 falls in neither and reads as its number, and 97 reads "WIDE OPEN".
            Assert.Equal(new[] { "CLOSED", "50", "WIDE OPEN" }, Enumerable.Range(0, 3).Select(items[0].GetText));
            Assert.Equal("%", items[0].Units);
            // Samples are converted to the alternate units: 100 km/h is about 62.1 MPH and 161
            // km/h about 100.04 MPH, which round to 62 and 100.
            Assert.Equal(new[] { 0.0, 62, 100 }, items[1].Samples);
            Assert.Equal("MPH", items[1].Units);
            // A trigger position of -1 gives no trigger marker.
            Assert.Empty(VisibleMarkers(controller));
        }

        [Fact]
        public void ReloadingClearsTheOldFilesMarkers()
        {
            ApplicationController controller = Controller();
            // Trigger 1 plus a break at index 1 show markers at 2 and 1.
            Load(controller, WriteFile("run3.scm", Scm(6, 1, new Pid { Name = "Battery (V)", Units = "V", Decimals = 2, Samples = new[] { 1250, Break, 1310 } })));
            Assert.Equal(new[] { 2, 1 }, VisibleMarkers(controller));

            // The second file has no trigger and no break, so every marker left over from the
            // first file must be hidden.
            Load(controller, WriteFile("run4.scs", Scm(6, -1, new Pid { Name = "Battery (V)", Units = "V", Decimals = 2, Samples = new[] { 1250, 1310 } })));

            // With two decimals, 1250 and 1310 read as 12.5 and 13.1.
            Assert.Equal(new[] { 12.5, 13.1 }, controller.DataSource.Items.Single().Samples);
            Assert.Empty(VisibleMarkers(controller));
        }

        [Theory]
        [InlineData(8, 2, "This file is version 8.\nOnly SCM files up to version 7 can be read.")]
        [InlineData(6, 1000, "Sample count exceeds the data in the file")]
        public void LoadShowsTheErrorAndLeavesNoData(byte version, int sampleCount, string message)
        {
            ApplicationController controller = Controller();
            Load(controller, WriteFile("run5.scm", Scm(1, -1, new Pid { Name = "Rpm", Samples = new[] { 800, 900 } })));
            // Either the version is 8, above the highest readable version 7, or the sample count
            // claims 1000 samples while the file holds only 2.
            string file = WriteFile("run6.scm", Scm(version, -1, new Pid { Name = "Rpm", Samples = new[] { 800, 900 }, Count = sampleCount }));

            List<string> dialogs = WhileClosingDialogs(() => Load(controller, file));

            // Carriage returns are removed so the expected line breaks compare the same whatever
            // newline style the dialog uses.
            Assert.Equal(message, dialogs.Single().Replace("\r", ""));
            // The failure clears the data of the earlier good load.
            Assert.Equal(0, controller.DataSource.SampleCount);
        }

        [Fact]
        public void ABreakFirstReadsAs0AndATriggerBeforeTheFirstSampleIsNone()
        {
            ScmDataLoader loader = new ScmDataLoader();

            // Trigger position 3 with only three samples (indexes 0 to 2).
            DataItem item = loader.Load(WriteFile("run7.scm", Scm(6, 3, new Pid { Name = "Rpm", Samples = new[] { Break, 700, 800 } }))).Items.Single();

            Assert.Equal(new[] { 0.0, 700, 800 }, item.Samples);
            Assert.Equal(new[] { 0 }, loader.BreakLineSampleIndexes);
            // The test expects that trigger position to be reported as invalid.
            Assert.False(loader.TriggerIsValid);
        }

        private static IEnumerable<int> VisibleMarkers(ApplicationController controller)
        {
            // Only visible markers count; hidden ones stay in the list with their old positions.
            return controller.DataDisplaySystem.GetGraphPropertiesFor(0).Markers.Where(m => m.Visible).Select(m => m.Position);
        }

        /// <summary>
        /// Describes one PID for Scm. Unset texts default to empty and unset tables to none, so
        /// each test fills in only what it checks.
        /// </summary>
        private class Pid
        {
            public string Name;
            /// <summary>
            /// Selects how samples become values and texts, as the tests show: 3 reads texts from
            /// the units, 16 formats times, 21 reads the item table.
            /// </summary>
            public short Type;
            public string Units = string.Empty;
            public string AlternateUnits = string.Empty;
            /// <summary>
            /// The number of decimal places a raw sample is scaled by.
            /// </summary>
            public byte Decimals;
            public string[] Items = new string[0];
            // Version 7: each text covers the samples from its index times 95 to that plus 5.
            public string[] Hybrids = new string[0];
            public int[] Samples;
            /// <summary>
            /// When set, written as the sample count in place of Samples.Length, so the header can
            /// claim more samples than the file holds.
            /// </summary>
            public int? Count;
        }

        /// <summary>
        /// A little-endian .scm file titled "Test car": a version 1 header, or an MDLS header of the
        /// version given, then the PIDs' headers and their samples.
        /// </summary>
        private static byte[] Scm(byte version, int triggerPosition, params Pid[] pids)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // Version 1 opens with the int 1 and the title. The others open with "MDLS", padding,
            // the version as a four-byte little-endian integer, and then the title.
            if (version == 1)
            {
                writer.Write(1);
                writer.Write(Field("Test car", 240));
                writer.Write(new byte[3000]);
            }
            else
            {
                writer.Write(Encoding.ASCII.GetBytes("MDLS"));
                writer.Write(new byte[16 + 3000]);
                writer.Write(new byte[] { version, 0, 0, 0 });
                writer.Write(Field("Test car", 240));
            }
            writer.Write((short)0);
            // The PID count, then a zero int and the trigger position (-1 for none). The padding
            // that follows grows with the version: 4 bytes for version 1, 8 for versions 2 to 6,
            // 12 from version 7.
            writer.Write((short)pids.Length);
            writer.Write(0);
            writer.Write(triggerPosition);
            writer.Write(new byte[version == 1 ? 4 : 4 + 3 + 1 + (version >= 7 ? 4 : 0)]);
            foreach (Pid pid in pids)
            {
                writer.Write((short)0);
                byte[] name = Encoding.Unicode.GetBytes(pid.Name);
                // From version 7 the name is a UTF-16 string preceded by its character count.
                // Before that it fills a fixed 80-byte field, so a name over 40 characters makes
                // the padding length negative and the array allocation throw.
                if (version >= 7)
                {
                    writer.Write((short)pid.Name.Length);
                    writer.Write(name);
                }
                else
                {
                    writer.Write(name.Concat(new byte[80 - name.Length]).ToArray());
                }
                writer.Write(pid.Type);
                Text(writer, version, pid.Units);
                Text(writer, version, pid.AlternateUnits);
                writer.Write(new byte[] { pid.Decimals, 0 });
                Text(writer, version, string.Empty);
                writer.Write(new byte[1000]);
                // The item count is a single byte, so a table of more than 255 items would not
                // round-trip.
                writer.Write((byte)pid.Items.Length);
                foreach (string item in pid.Items)
                {
                    Text(writer, version, item);
                }
                writer.Write(new byte[10]);
                if (version >= 7)
                {
                    writer.Write((byte)pid.Hybrids.Length);
                    for (int i = 0; i < pid.Hybrids.Length; i++)
                    {
                        Text(writer, version, pid.Hybrids[i]);
                        // Hybrid i covers the range from i × 95 to i × 95 + 5; the second hybrid,
                        // for example, covers 95 to 100.
                        writer.Write(i * 95);
                        writer.Write(i * 95 + 5);
                    }
                }
            }
            // The sample blocks follow all the headers, one per PID in the same order, each a zero
            // int, then the count, then the raw 32-bit samples.
            foreach (Pid pid in pids)
            {
                writer.Write(0);
                writer.Write(pid.Count ?? pid.Samples.Length);
                foreach (int sample in pid.Samples)
                {
                    writer.Write(sample);
                }
            }
            return stream.ToArray();
        }

        /// <summary>
        /// A counted ASCII text: one length byte before version 5, two from version 5.
        /// </summary>
        private static void Text(BinaryWriter writer, byte version, string text)
        {
            // The length prefix is counted in characters but the text is ASCII, so the two match
            // only for ASCII text.
            if (version < 5)
            {
                writer.Write((byte)text.Length);
            }
            else
            {
                writer.Write((short)text.Length);
            }
            writer.Write(Encoding.ASCII.GetBytes(text));
        }
    }
}
