/*
 * Tests the .lcm to SCM conversion. WriteLcm writes a one-ECU .lcm file to a fixed temporary path
 * and runs LcmFileConverter on it. Convert then walks the SCM bytes and returns each PID's name,
 * samples and units. Other tests open the same file through the application controller and compare
 * the loaded data items. Error cases check the text the converter appends to ErrorMessage.txt and
 * the dialog shown for a damaged file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlmeVel.Converter;
using DortaTro.Scanner.DataDisplay;
using DortaTro.ScannerDataViewer;
using Xunit;
using static Tests.ScannerDataViewerTests;

namespace Tests
{
    /// <summary>
    /// The .lcm converter (AlmeVel.Converter) on small .lcm files of one ECU written here, its SCM image read back
    /// field by field as the SCM loader reads a version 5 file.
    /// </summary>
    [Collection("ScannerDataViewer")]
    public class LcmConverterTests
    {
        /// <summary>
        /// Every test overwrites this one path. The tests therefore rely on running one at a time,
        /// which the collection and the assembly-wide setting ensure.
        /// </summary>
        private static readonly string LcmPath = Path.Combine(Path.GetTempPath(), "converter-test.lcm");

        /// <summary>
        /// Runs before every test, and the overwrite flag lets the copy replace an earlier one.
        /// </summary>
        public LcmConverterTests()
        {
            // The converter reads PIDLIST.xml from the program's folder, here the test runner's.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PIDLIST.xml"),
                Path.Combine(Application.StartupPath, "PIDLIST.xml"), true);
        }

        [Fact]
        public void ConvertsAnLcmFileIntoAnScmImageOfScaledSamples()
        {
            // Three PIDs with two samples of four bytes each. The expected values below are the
            // values after the converter has scaled them.
            WriteLcm(new byte[] { 0x0C, 0x0D, 0x05 }, 2, new byte[] { 0x00, 0x40, 0x10, 0x5A }, new byte[] { 0x01, 0x00, 0x11, 0x00 });

            byte[] scm;
            var pids = Convert(out scm);

            // The title is the first NUL-terminated ASCII string in the 240 bytes from offset
            // 3024.
            Assert.Equal("OBDIIMICROSCAN", Encoding.ASCII.GetString(scm, 3024, 240).Split('\0')[0]);
            Assert.Equal(new[] { "Engine RPM[E8]", "Vehicle Speed[E8]", "Engine Coolant Temperature[E8]" }, pids.Select(p => p.Item1));
            Assert.Equal(new[] { 16, 64 }, pids[0].Item2);
            Assert.Equal(new[] { 16, 17 }, pids[1].Item2);
            Assert.Equal(new[] { 50, -40 }, pids[2].Item2);
            Assert.Equal(new[] { "rpm", "km/h", "C" }, pids.Select(p => p.Item3));
        }

        [Fact]
        public void BitMappedPIDsGiveOneStateGraphPerBitGroup()
        {
            // PID 01: MIL on, 5 codes; PID 03: closed loop, open loop; PID 51: diesel; PID 65: all but
            // the manual gearbox supported, PTO on, glow plug lamp on; PID 5F: EURO V B2, the second
            // option; then speed.
            WriteLcm(new byte[] { 0x01, 0x03, 0x51, 0x65, 0x5F, 0x0D }, 1, new byte[] { 0x85, 0, 0, 0, 0x02, 0x01, 0x04, 0x0B, 0x0D, 0x0F, 0x30 });

            byte[] scm;
            var pids = Convert(out scm);

            Assert.Equal(new[] { "MIL Status[E8]", "DTC Count[E8]", "Fuel System 1 Status[E8]", "Fuel System 2 Status[E8]", "Fuel Type[E8]",
                "PTO Status[E8]", "Automatic Transmission[E8]", "Glow Plug Lamp[E8]", "Emission Requirements[E8]", "Vehicle Speed[E8]" }, pids.Select(p => p.Item1));
            // Every graph here has a single sample. Speed's 48 is the last byte written, 0x30, so
            // the bit-mapped PIDs consumed exactly the bytes before it.
            Assert.Equal(new[] { 1, 5, 1, 0, 4, 1, 0, 1, 2, 48 }, pids.Select(p => p.Item2.Single()));
        }

        [Fact]
        public void WordsJoinedWithBytesKeepBothBytesOfEachWord()
        {
            // Each word goes in low byte first: 0x0302 becomes 2 then 3, after or before the lone
            // byte.
            Assert.Equal(new byte[] { 1, 2, 3 }, CommonMethods.CombineByteToUInt16(new byte[] { 1 }, new ushort[] { 0x0302 }));
            Assert.Equal(new byte[] { 2, 3, 1 }, CommonMethods.CombineUInt16ToByte(new ushort[] { 0x0302 }, new byte[] { 1 }));
        }

        [Fact]
        public void OxygenSensorPIDsFollowTheSensorsThatPID1DReports()
        {
            // PID 1D: bank 3 sensor 1 present; PID 14: 1 V, +12.5 %; PID 55: bank 1 0 %, bank 3 +25 %.
            WriteLcm(new byte[] { 0x1D, 0x14, 0x55, 0x0C }, 1, new byte[] { 0x10, 0xC8, 0x90, 0x80, 0xA0, 0x01, 0x00 });

            byte[] scm;
            var pids = Convert(out scm);

            Assert.Equal(new[] { "O2 Sensor Voltage Bank 1 Sensor 1[E8]", "O2 Sensor Fuel Trim Bank 1 Sensor 1[E8]",
                "Short Term Secondary O2 Trim Bank 1[E8]", "Short Term Secondary O2 Trim Bank 3[E8]", "Engine RPM[E8]" }, pids.Select(p => p.Item1));
            // Only the sensors that PID 1D reports become graphs, so one voltage and one trim come
            // out for PID 14.
            Assert.Equal(new[] { 1, 12, 0, 25, 64 }, pids.Select(p => p.Item2.Single()));
        }

        [Fact]
        public void MaximaReportedByPID4FRescaleTheOxygenSensorPIDsAlone()
        {
            // PID 4F: a maximum for the equivalence ratio only; PID 24: ratio FFFF, voltage 8000; speed.
            WriteLcm(new byte[] { 0x4F, 0x24, 0x0D }, 1, new byte[] { 0x80, 0, 0, 0, 0xFF, 0xFF, 0x80, 0x00, 0x20 });

            byte[] scm;
            var pids = Convert(out scm);

            Assert.Equal(new[] { "O2 Sensor Lambda Bank 1 Sensor 1[E8]", "O2 Sensor Voltage Bank 1 Sensor 1[E8]", "Vehicle Speed[E8]" }, pids.Select(p => p.Item1));
            // Speed again reads the last byte, 0x20 = 32. The rescaling leaves it untouched.
            Assert.Equal(new[] { 1, 4, 32 }, pids.Select(p => p.Item2.Single()));
        }

        [Fact]
        public void GraphsThatTheSupportByteLeavesOutAreSkippedWithTheirScaling()
        {
            // PID 69: EGR A commanded and error supported (bits 0 and 2), then six values; speed.
            WriteLcm(new byte[] { 0x69, 0x0D }, 1, new byte[] { 0x05, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x20 });

            byte[] scm;
            var pids = Convert(out scm);

            Assert.Equal(new[] { "Commanded EGR A Duty Cycle[E8]", "EGR A Error[E8]", "Vehicle Speed[E8]" }, pids.Select(p => p.Item1));
            // Only two names come out although six value bytes follow. The unsupported graphs'
            // bytes are consumed without a graph, and speed still reads the last byte, 0x20 = 32.
            Assert.Equal(new[] { 6, -85, 32 }, pids.Select(p => p.Item2.Single()));
        }

        [Fact]
        public void AnLcmFileShortOfItsSamplesGivesTheConvertersErrorMessage()
        {
            string errorFile = Path.Combine(Application.StartupPath, "ErrorMessage.txt");
            // File.Delete does not throw when the file is missing. Deleting first means the check
            // below sees only this run's messages.
            File.Delete(errorFile);
            // The file promises three samples but holds two, so the third sample comes out as 0.
            WriteLcm(new byte[] { 0x0D }, 3, new byte[] { 0x10 }, new byte[] { 0x11 });

            byte[] scm;
            var pids = Convert(out scm);

            Assert.Equal(new[] { 16, 17, 0 }, pids.Single().Item2);
            Assert.Contains("SetPIDDataValue() PID ID : 13 Error Message : Index was outside the bounds of the array.LCM Movie Data is less than Sample Count",
                File.ReadAllText(errorFile));
        }

        [Fact]
        public void OpeningAnLcmFileShowsItsPidsWithTheScaledValuesAndOptionTexts()
        {
            // Speed; PID 03: fuel system 1 closed loop, then open loop.
            WriteLcm(new byte[] { 0x0D, 0x03 }, 2, new byte[] { 0x10, 0x02, 0x00 }, new byte[] { 0x11, 0x01, 0x00 });
            ApplicationController controller = Controller();

            // The same file is opened as a user would open it, rather than converted directly.
            Load(controller, LcmPath);

            IList<DataItem> items = controller.DataSource.Items;
            Assert.Equal("OBDIIMICROSCAN", controller.DataSource.GetDataSetAttribute("Title"));
            Assert.Equal(new[] { "Vehicle Speed[E8]", "Fuel System 1 Status[E8]", "Fuel System 2 Status[E8]" }, items.Select(i => i.Name));
            // Loaded samples are doubles, unlike the Int32 values that Convert reads.
            Assert.Equal(new[] { 16.0, 17 }, items[0].Samples);
            // GetText turns the fuel system status samples into their option texts.
            Assert.Equal(new[] { "CL", "OL" }, new[] { items[1].GetText(0), items[1].GetText(1) });
        }

        [Fact]
        public void ADamagedLcmFileGivesTheConvertersErrorAndNoData()
        {
            ApplicationController controller = Controller();
            // A valid file is loaded first so that the controller holds data before the failing
            // load.
            WriteLcm(new byte[] { 0x0D }, 1, new byte[] { 0x10 });
            Load(controller, LcmPath);
            // Seven bytes is shorter than the 16-byte header. The direct conversion captures the
            // converter's own exception message for the comparison at 507.
            File.WriteAllBytes(LcmPath, new byte[7]);
            Exception error = Assert.ThrowsAny<Exception>(() => new LcmFileConverter().ConvertLcmFileToScmMemoryStream(LcmPath));

            List<string> dialogs = WhileClosingDialogs(() => Load(controller, LcmPath));

            Assert.Equal(error.Message, dialogs.Single());
            // After the failed load the controller holds no samples, so the earlier file's data is
            // not kept.
            Assert.Equal(0, controller.DataSource.SampleCount);
        }

        /// <summary>
        /// The 16-byte header (date, time, version, endianness, platform, protocol, compression,
        /// trigger, sample count, ECU count), ECU 0xE8 with its PID list and data offsets, the PID
        /// list, then each sample's bytes.
        /// </summary>
        private static void WriteLcm(byte[] pids, uint sampleCount, params byte[][] samples)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(LcmPath)))
            {
                // The 11 zero bytes plus the uint sample count plus the ECU count byte make up the
                // 16-byte header.
                writer.Write(new byte[11]);
                writer.Write(sampleCount);
                writer.Write(new byte[] { 1, 0xE8 });
                // 16 header bytes, the ECU id and the two uint offsets come to 25 bytes. The PID
                // list therefore starts at 25 and the samples start at 25 plus the number of PIDs.
                writer.Write(25u);
                writer.Write((uint)(25 + pids.Length));
                writer.Write(pids);
                // The sample bytes are written as given, so a test can write fewer bytes than
                // sampleCount needs.
                foreach (byte[] sample in samples)
                {
                    writer.Write(sample);
                }
            }
        }

        /// <summary>Each PID's name, samples and primary units, in file order.</summary>
        private static List<Tuple<string, int[], string>> Convert(out byte[] scm)
        {
            // Throws if the converter fails, which the damaged-file test relies on.
            scm = new LcmFileConverter().ConvertLcmFileToScmMemoryStream(LcmPath).ToArray();
            BinaryReader reader = new BinaryReader(new MemoryStream(scm));
            // The Int16 at 3266 gives the number of PID records, which start at 3284.
            reader.BaseStream.Position = 3266;
            int count = reader.ReadInt16();
            reader.BaseStream.Position = 3284;
            string[] names = new string[count], units = new string[count];
            for (int i = 0; i < count; i++)
            {
                reader.ReadBytes(2);
                // The name takes 80 bytes of UTF-16, and everything from the first NUL on is
                // dropped.
                names[i] = Encoding.Unicode.GetString(reader.ReadBytes(80)).Split('\0')[0];
                reader.ReadBytes(2);
                // Units, and the two later blocks, are each read with an Int16 length prefix.
                units[i] = Encoding.ASCII.GetString(reader.ReadBytes(reader.ReadInt16())).Split('\0')[0];
                reader.ReadBytes(reader.ReadInt16());
                reader.ReadBytes(2);
                reader.ReadBytes(reader.ReadInt16());
                reader.ReadBytes(1000);
                // Each record's byte after the 1000 skipped bytes must be 0.
                Assert.Equal(0, reader.ReadByte());
                reader.ReadBytes(10);
            }
            var result = new List<Tuple<string, int[], string>>();
            foreach (string name in names)
            {
                // The sample blocks follow the records in the same order. Each block holds a
                // skipped Int32, a count, then that many Int32 samples.
                reader.ReadInt32();
                int[] samples = new int[reader.ReadInt32()];
                for (int i = 0; i < samples.Length; i++)
                {
                    samples[i] = reader.ReadInt32();
                }
                // result.Count is the index of the current name, which pairs it with its units.
                result.Add(Tuple.Create(name, samples, units[result.Count]));
            }
            // Every byte must have been read, so a longer or shorter image fails here.
            Assert.Equal(scm.Length, reader.BaseStream.Position);
            return result;
        }
    }
}
