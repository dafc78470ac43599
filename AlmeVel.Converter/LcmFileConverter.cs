namespace AlmeVel.Converter
{
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.JScript.Vsa;

    /// <summary>
    /// Keeps all per-conversion state in fields that ConvertLcmFileToScmMemoryStream resets at the
    /// start of each call, so conversions on one instance have to run one after another, not at the
    /// same time. byteValue holds the single-bit masks for bits 0 to 7 in order, so byteValue[n]
    /// tests bit n, and xmlFileName is the path of PIDLIST.xml in the application's startup folder.
    /// </summary>
    public class LcmFileConverter : ILcmFileConverter
    {
        #region Initialize 

        /// <summary>
        /// Getting data from defined XML file.
        /// </summary>
        private readonly string xmlFileName = System.Windows.Forms.Application.StartupPath + "\\" + "PIDLIST.xml";

        /// <summary>
        /// Array of Bytes.
        /// </summary>
        private readonly byte[] byteValue = new byte[] { 1, 2, 4, 8, 16, 32, 64, 128 };

        /// <summary>
        /// PID definition tables, reloaded from the XML file on each conversion. Lookups select
        /// rows whose PIDID column equals a key built as in AddPIDHeaderData, from the tables
        /// BITMappedPIDs, PIDNameDetails, PID0x013 and PID0x01D. Rows carry an unnumbered
        /// byte-width column for the whole PID plus numbered name, unit, width and scaling columns,
        /// one per graph.
        /// </summary>
        private readonly DataSet PIDListDetails = new DataSet("PIDList");

        #endregion 

        #region Private

        /// <summary>
        /// PID Name.
        /// </summary>
        private const string PIDName = "PIDName";

        /// <summary>
        /// PID Unit.
        /// </summary>
        private const string PIDUnit = "PIDUnit";

        /// <summary>
        /// PID Bytes.
        /// </summary>
        private const string PIDNoOfBytes = "PIDNoOfBytes";

        /// <summary>
        /// Scaling column prefix; the column for graph n is PIDScaling followed by n, and its text
        /// is a JScript expression in which every capital X is replaced by the raw sample value
        /// before evaluation.
        /// </summary>
        private const string PIDScaling = "PIDScaling";

        /// <summary>
        /// Name column prefix for PIDs found in the dependent tables; GetPIDHeaderDataDetails adds
        /// the graph number, so graph 1 reads PIDSubName1 and graph 2 reads PIDSubName2.
        /// </summary>
        private const string PIDSubName = "PIDSubName";

        /// <summary>
        /// Unit column for dependent PIDs; SetPrimaryUnits adds no graph number for them, so both
        /// graphs of such a PID take their units text from this single column.
        /// </summary>
        private const string PIDSubUnit1 = "PIDSubUnit1";

        /// <summary>
        /// Table searched first. A match marks the PID as bit-mapped, which routes its samples
        /// through CheckPIDBitValue instead of scaling, gives it conversion type 3 and leaves its
        /// scaling text empty.
        /// </summary>
        private const string BITMappedPIDs = "BITMappedPIDs";

        /// <summary>
        /// Table searched second; its rows may define up to six graphs, because AddPIDHeaderData
        /// passes colMaxCount 6 for it.
        /// </summary>
        private const string PIDNameDetails = "PIDNameDetails";

        /// <summary>
        /// Dependent table used when isPID13Supported is true; the name has the same form as the
        /// lookup key AddPIDHeaderData builds for PID 0x13.
        /// </summary>
        private const string PID0x013 = "PID0x013";

        /// <summary>
        /// Dependent table used when isPID13Supported is false; the name has the same form as the
        /// lookup key for PID 0x1D.
        /// </summary>
        private const string PID0x01D = "PID0x01D";

        /// <summary>
        /// Offset 0, used as the read start for the whole file and as the destination offset when
        /// Buffer.BlockCopy rebases the working buffer.
        /// </summary>
        private const int StartPosition = 0;

        /// <summary>
        /// One ID byte per ECU from the file header; its uppercase hex form is appended in square
        /// brackets to every PID name of that ECU.
        /// </summary>
        private byte[] ECUID;

        /// <summary>
        /// Working buffer: the whole file at first, then replaced by a copy that starts at the
        /// current ECU's PID list, so index 0 is that ECU's first PID ID and all read positions
        /// below are relative to it.
        /// </summary>
        private byte[] binaryDataBytes;

        /// <summary>
        /// Untouched copy of the whole file, needed because later ECUs are located by offsets from
        /// the start of the file after binaryDataBytes has been rebased.
        /// </summary>
        private byte[] originalBinaryDataBytes;

        /// <summary>
        /// Header records of the written graphs, concatenated in graph order; placed right after
        /// the serialized SCM header in the output.
        /// </summary>
        private byte[] PIDHeaderData;

        /// <summary>
        /// Sample blocks of the written graphs, appended together with their headers, so the n-th
        /// block belongs to the n-th header record in PIDHeaderData.
        /// </summary>
        private byte[] PIDDatas;

        /// <summary>
        /// Start offset of each ECU's PID list, assembled from four bytes using the header's
        /// Endianness; data offset minus list offset gives the number of PID ID bytes in the list.
        /// </summary>
        private uint[] PIDListOffsetECU;

        /// <summary>
        /// Start offset of each ECU's sample data, which follows its PID list; the gap between the
        /// two offsets is the list length in bytes.
        /// </summary>
        private uint[] PIDDataOffsetECU;

        /// <summary>
        /// Header count per ECU: starts as the ECU's PID ID count and is raised in
        /// BitMappedGraphDetails when a PID gets extra graphs; GetDataLengthOfAllPIDS reads it as
        /// the number of list bytes to scan before any raise for that ECU.
        /// </summary>
        private ushort[] totalPIDECUCount;

        /// <summary>
        /// Decoded LCM header fields plus the per-ECU ID and offset arrays read in
        /// ConvertLcmFileToScmMemoryStream.
        /// </summary>
        private LcmStructure.LcmMovieFormat lcmMovieFormatStructure;

        /// <summary>
        /// SCM file header, filled in CreateMicroscanMovieFile and serialized ahead of the PID
        /// headers; its ByteOrdering field selects the byte layout used by the writers and packers
        /// below.
        /// </summary>
        private LcmStructure.ScannerMovieHeaderFormat scannerMovieHeaderFormatStructure;

        /// <summary>
        /// Per-header arrays indexed by header index, allocated by TotalNoOfPIDHeader and grown by
        /// PIDHeaderArrayResize; inner arrays are created per graph in GetPIDHeaderDataDetails.
        /// </summary>
        private LcmStructure.ScannerPIDHeaderFormat scannerPIDHeaderFormatStructure;

        /// <summary>
        /// Holds SampleCount and DataLength for the sample block being built; SetPIDHeaderDatas
        /// writes both at the start of each block.
        /// </summary>
        private LcmStructure.ScannnerPIDDataFormat scannnerPIDDataFormatStructure;

        /// <summary>
        /// Per-header byte width (PIDDataNoOfBytes) and scaling text (ScalingData), indexed like
        /// the header arrays and grown with them.
        /// </summary>
        private LcmStructure.PIDBytes PIDBytesStructure;

        /// <summary>
        /// Failure log. After a run that returns normally it is non-empty when a range error was
        /// caught and swallowed in SetPIDDataValue or CheckPIDBitValue, and it is then written to
        /// ErrorMessage.txt.
        /// </summary>
        private StringBuilder errorMessage;

        /// <summary>
        /// Read cursor for the current graph: one less than the index of its first byte in the
        /// first sample, because readers pre-increment before reading. Later samples are reached by
        /// adding m_allPIDDataLength.
        /// </summary>
        private uint m_graphDataPosition;

        /// <summary>
        /// Cursor, also one less than the target, for the current PID's first byte in the first
        /// sample; after a PID's last graph it moves on by the PID's width and m_graphDataPosition
        /// is reset to it.
        /// </summary>
        private uint m_PIDDataPosition;

        private int m_PIDCount;

        /// <summary>
        /// Used twice: TotalNoOfPIDHeader stores the initial header count here, and
        /// BitMappedGraphDetails then counts the current PID's extra graph columns in it after
        /// GetPIDDetails sets it to zero.
        /// </summary>
        private int m_PIDHeaderCount;

        /// <summary>
        /// Offset of the first ECU's PID list in the file, 16 + 9 × ECU count; see the layout
        /// example in ConvertLcmFileToScmMemoryStream.
        /// </summary>
        private int m_PIDIDStart;

        /// <summary>
        /// Number of graphs of PIDs 0x13, 0x1D, 0x4F and 0x50 that took a header index but were not
        /// written; subtracted from the header index to give the final PIDCount.
        /// </summary>
        private int m_PID13or1DCount;

        private int m_PIDScalingCount;

        /// <summary>
        /// Header index kept equal to the PIDHeaderIndex passed by reference along the call chain:
        /// both rise by one per graph and fall together in CheckTotalGraphstoDraw. The sampling
        /// code has no index parameter and reads this field to find the graph's width and scaling
        /// text.
        /// </summary>
        private int m_PIDHeaderIndex;

        /// <summary>
        /// Bytes in one sample row of the current ECU, the sum of the widths of all PIDs in its
        /// list; it is the distance between the same field in two consecutive samples.
        /// </summary>
        private int m_allPIDDataLength;

        /// <summary>
        /// Byte width of each graph's field, indexed by header index; SetPIDDataValue reads 1 to 4
        /// bytes according to it.
        /// </summary>
        private int[] PIDValueCount;

        /// <summary>
        /// Per-ECU PID ID count taken from the offsets and not changed afterwards; only [i, 0] is
        /// used. Unlike totalPIDECUCount it is not raised for extra graphs, so
        /// CreateMicroscanMovieFile compares it with the number of PIDs handled to know when to
        /// switch ECU.
        /// </summary>
        private int[,] PIDCountECU;

        /// <summary>
        /// One flag per graph of the multi-graph PID being processed, taken from a support mask
        /// byte in the data; SetPIDGraphCount reallocates it for each PID.
        /// </summary>
        private bool[] isPIDGraphSupported;

        /// <summary>
        /// Flag n mirrors bit n of the first sample of PID 0x13 or 0x1D; CheckPID55to58And6to9
        /// consults flags 4 to 7. The flags carry over from one ECU to the next within a
        /// conversion.
        /// </summary>
        private bool[] isPID13or1DBankSensor;

        /// <summary>
        /// Six flags indexed by graph, set when PID 0x4F has a non-zero byte for that graph; while
        /// a flag is set, the same graph index of PIDs 0x24–0x2B, 0x34–0x3B and 0x44 is scaled as
        /// X/65535.
        /// </summary>
        private bool[] isPID4FSupported;

        /// <summary>
        /// Set true by GetDataLengthOfAllPIDS when an ECU's list holds 0x13 and false when it holds
        /// 0x1D, otherwise kept; it picks the dependent table and, when true, turns off the extra
        /// graphs of PIDs 0x06–0x09 and 0x55–0x58.
        /// </summary>
        private bool isPID13Supported;

        /// <summary>
        /// Set once PID 0x50 has a non-zero byte; from then on PID 0x10 is scaled as X/65535
        /// instead of with its table text.
        /// </summary>
        private bool isPID50Supported;

        #endregion 

        #region Methods

        #region private methods

        /// <summary>
        /// Convert the LCM file to SCM
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <returns>Mem stream</returns>
        public MemoryStream ConvertLcmFileToScmMemoryStream(string filePath)
        {
            // Create the memory stream.
            MemoryStream memoryStream = new MemoryStream();

            LcmStructure.ReadLcmMovieFormat decoderHeader;
            // The header tables begin after byte 15. With N ECUs there are N ID bytes from 16,
            // then N four-byte list offsets from 16 + N, then N four-byte data offsets from 16 +
            // 5N, and the first PID list at 16 + 9N. For N = 2: IDs at 16–17, list offsets at
            // 18–25, data offsets at 26–33, first list at 34.
            int ECUCountPosition = 15, PIDListOffsetECUCount = 0, PIDDataOffsetECUCount = 0, ECUIDCount = 0, parsingByteIndex;
            byte[] offsetBytes;
            int i, j;
            try
            {
                // All fields are reset so that nothing from an earlier conversion on this instance
                // carries into this one; arrays whose sizes depend on counts in the file are
                // created again once those counts are known.
                this.ECUID = new byte[0];
                this.binaryDataBytes = new byte[0];
                this.originalBinaryDataBytes = new byte[0];
                this.PIDHeaderData = new byte[0];
                this.PIDDatas = new byte[0];
                this.m_graphDataPosition = this.m_PIDDataPosition = 0;
                this.m_PIDCount = this.m_PIDHeaderCount = this.m_PIDIDStart = this.m_PID13or1DCount = this.m_PIDScalingCount = this.m_PIDHeaderIndex = this.m_allPIDDataLength = 0;
                this.PIDValueCount = new int[0];
                this.PIDCountECU = new int[0, 0];
                // isPIDGraphSupported is reallocated for each PID by SetPIDGraphCount, so this
                // size matters only until then; the bank-sensor flags need eight entries to match
                // the eight bit masks, and isPID4FSupported covers graph indexes 0 to 5.
                this.isPIDGraphSupported = new bool[4];
                this.isPID13or1DBankSensor = new bool[8];
                this.isPID4FSupported = new bool[6];

                this.isPID13Supported = this.isPID50Supported = false;
                this.errorMessage = new StringBuilder();
                this.lcmMovieFormatStructure = new LcmStructure.LcmMovieFormat();
                this.scannerMovieHeaderFormatStructure = new LcmStructure.ScannerMovieHeaderFormat();
                this.scannerPIDHeaderFormatStructure = new LcmStructure.ScannerPIDHeaderFormat();
                this.scannnerPIDDataFormatStructure = new LcmStructure.ScannnerPIDDataFormat();
                this.PIDBytesStructure = new LcmStructure.PIDBytes();

                // Loads the PID tables from PIDLIST.xml in the startup folder; a missing or
                // malformed file throws, which is logged below and rethrown.
                PIDListDetails.ReadXml(this.xmlFileName);

                // Read all the little endian bytes from the original file stream
                this.binaryDataBytes = this.originalBinaryDataBytes = CommonMethods.GetFileData(filePath, StartPosition);

                decoderHeader = new LcmStructure.ReadLcmMovieFormat();

                // Packing the file header values.
                decoderHeader = (LcmStructure.ReadLcmMovieFormat)CommonMethods.Pack(this.binaryDataBytes, decoderHeader.GetType());

                // Only these header fields are carried over: NumberOfECUs sizes the per-ECU
                // arrays, Endianness decides how the four-byte offsets are assembled, and
                // SampleCount sets the number of samples in every data block.
                lcmMovieFormatStructure.DateOfFileCreation = decoderHeader.DateOfFileCreation;
                lcmMovieFormatStructure.TimeOfFileCreation = decoderHeader.TimeOfFileCreation;
                lcmMovieFormatStructure.FileVersion = decoderHeader.FileVersion;
                lcmMovieFormatStructure.Endianness = decoderHeader.Endianness;
                lcmMovieFormatStructure.Platform = decoderHeader.Platform;
                lcmMovieFormatStructure.ProtocolSelected = decoderHeader.ProtocolSelected;
                lcmMovieFormatStructure.CompressionType = decoderHeader.CompressionType;
                lcmMovieFormatStructure.TriggerPosition = decoderHeader.TriggerPosition;
                lcmMovieFormatStructure.SampleCount = decoderHeader.SampleCount;
                lcmMovieFormatStructure.NumberOfECUs = decoderHeader.NumberOfECUs;

                ECUID = new byte[lcmMovieFormatStructure.NumberOfECUs];
                PIDListOffsetECU = new uint[lcmMovieFormatStructure.NumberOfECUs];
                PIDDataOffsetECU = new uint[lcmMovieFormatStructure.NumberOfECUs];

                offsetBytes = new byte[4];

                // ECUIDCount starts at 1 so the first ID is read at byte 15 + 1; the other two
                // cursors start after the N ID bytes and after the N list offsets respectively.
                ECUIDCount = 1;
                PIDListOffsetECUCount = lcmMovieFormatStructure.NumberOfECUs + ECUIDCount;
                PIDDataOffsetECUCount = lcmMovieFormatStructure.NumberOfECUs + ECUIDCount + (4 * lcmMovieFormatStructure.NumberOfECUs);


                // Each pass reads one ID byte and two four-byte offsets, then moves each cursor on
                // by one ECU: one byte in the ID table and four bytes in each offset table.
                for (i = 0; i < lcmMovieFormatStructure.NumberOfECUs; i++)
                {
                    // Get the ECUId's
                    ECUID[i] = binaryDataBytes[ECUCountPosition + ECUIDCount];

                    // The four raw bytes are copied out in file order and passed with the header's
                    // Endianness to BitShiftingAsPerEndianness, which fills PIDListOffsetECU[i].
                    offsetBytes = new byte[4];
                    parsingByteIndex = ECUCountPosition + PIDListOffsetECUCount;
                    for (j = 0; j < 4; j++)
                    {
                        offsetBytes[j] = this.binaryDataBytes[parsingByteIndex];
                        parsingByteIndex++;
                    }
                    // Get the PIDList offset of each ECU's.
                    CommonMethods.BitShiftingAsPerEndianness(lcmMovieFormatStructure.Endianness, ref PIDListOffsetECU[i], offsetBytes);

                    // Same four-byte read for the data offset, which sits 4N bytes after the
                    // matching list offset.
                    parsingByteIndex = ECUCountPosition + PIDDataOffsetECUCount;
                    offsetBytes = new byte[4];
                    for (j = 0; j < 4; j++)
                    {
                        offsetBytes[j] = this.binaryDataBytes[parsingByteIndex];
                        parsingByteIndex++;
                    }
                    // Get the PIDData offset of each ECU's.
                    CommonMethods.BitShiftingAsPerEndianness(lcmMovieFormatStructure.Endianness, ref PIDDataOffsetECU[i], offsetBytes);

                    ECUIDCount++;
                    PIDListOffsetECUCount = PIDListOffsetECUCount + 4;
                    PIDDataOffsetECUCount = PIDDataOffsetECUCount + 4;
                }

                lcmMovieFormatStructure.ECUID = this.ECUID;
                lcmMovieFormatStructure.PIDListOffsetECU = this.PIDListOffsetECU;
                lcmMovieFormatStructure.PIDDataOffsetECU = this.PIDDataOffsetECU;

                // After the loop PIDDataOffsetECUCount is 9N + 1, so the first PID list starts at
                // 15 + 9N + 1 = 16 + 9N.
                this.m_PIDIDStart = ECUCountPosition + PIDDataOffsetECUCount;

                // Builds the whole SCM image and replaces memoryStream with a stream over it; on
                // failure it logs and rethrows.
                CreateMicroscanMovieFile(ref memoryStream, decoderHeader, this.m_PIDIDStart, filePath);

                this.m_PIDCount = 0;
            }
            catch (System.Exception ex)
            {
                // The catch rethrows, so a failure skips the log-file step below; the log keeps
                // one line per method the exception passed through on its way out.
                this.errorMessage.AppendLine("Function name : ConvertLcmFileToScmMemoryStream() " + "Error Message : " + ex.Message.ToString());
                throw;
            }

            // Reached only when no exception escaped, so a non-empty log here means an
            // IndexOutOfRangeException was caught and not rethrown in SetPIDDataValue or
            // CheckPIDBitValue; the stream is still returned, with the samples not read left as
            // zero.
            if (!string.IsNullOrEmpty(this.errorMessage.ToString()))
            {
                // Overwrites any earlier ErrorMessage.txt, because append is false.
                StreamWriter writer = new StreamWriter(Path.Combine(Application.StartupPath, "ErrorMessage.txt"), false);
                writer.WriteLine(this.errorMessage.ToString());
                writer.Close();

                ProcessStartInfo startinfo = new ProcessStartInfo("notepad.exe", Application.StartupPath + "\\" + "ErrorMessage.txt");
                startinfo.WindowStyle = ProcessWindowStyle.Normal;
                startinfo.CreateNoWindow = true;

                // Notepad is there on Windows only; elsewhere the message stays in ErrorMessage.txt.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    Process.Start(startinfo);
                }
            }

            // A MemoryStream built over a byte array starts at position 0 and cannot grow, so
            // callers can read it from the start but not append to it.
            return memoryStream;
        }

        /// <summary>
        /// Default value assign for some elements in ScannerPIDHeaderFormat structure
        /// </summary>
        /// <param name="count">Array length</param>
        /// <returns>Group of ushorts</returns>
        private ushort[] DefaultValues(int count)
        {
            // Returns count zeros; callers use two-element zero arrays for the alternate units,
            // equation and units-string lengths of every header.
            return new ushort[count];
        }

        /// <summary>
        /// Default value assign for Generic data array in ScannerPIDHeaderFormat structure
        /// </summary>
        /// <returns>Default byte array values</returns>
        private byte[] DefaultValuesGenericData()
        {
            // Ten zero bytes, written as the last field of every PID header record.
            return new byte[10];
        }

        /// <summary>
        /// Writes 28 fixed bytes, a constant byte followed by a zero byte fourteen times, into the
        /// start of the buffer and returns the same array; bytes from index 28 on are left as they
        /// are, zero for the new buffers passed in. The buffer needs at least 28 bytes.
        /// </summary>
        private byte[] VehicleDescriptionOrAnnotation(byte[] description)
        {
            description[0] = 0x4F;
            description[1] = 0x00;
            description[2] = 0x42;
            description[3] = 0x00;
            description[4] = 0x44;
            description[5] = 0x00;
            description[6] = 0x49;
            description[7] = 0x00;
            description[8] = 0x49;
            description[9] = 0x00;
            description[10] = 0x4D;
            description[11] = 0x00;
            description[12] = 0x49;
            description[13] = 0x00;
            description[14] = 0x43;
            description[15] = 0x00;
            description[16] = 0x52;
            description[17] = 0x00;
            description[18] = 0x4F;
            description[19] = 0x00;
            description[20] = 0x53;
            description[21] = 0x00;
            description[22] = 0x43;
            description[23] = 0x00;
            description[24] = 0x41;
            description[25] = 0x00;
            description[26] = 0x4E;
            description[27] = 0x00;

            return description;
        }

        /// <summary>
        /// Create the SCM movie data from the LCM data
        /// </summary>
        /// <param name="outPutData">Mem stream</param>
        /// <param name="decoderHeader">DecoderHeader</param>
        /// <param name="PIDIDStart">PID start</param>
        /// <param name="filePath">File path</param>
        private void CreateMicroscanMovieFile(ref MemoryStream outPutData, LcmStructure.ReadLcmMovieFormat decoderHeader, int PIDIDStart, string filePath)
        {
            // Order matters here: the summed PIDCount must exist before TotalNoOfPIDHeader sizes
            // the arrays, the first list must be rebased before GetDataLengthOfAllPIDS reads it,
            // and the final PIDCount is written only after every PID has been handled.
            try
            {
                // 480 bytes of description and 3000 of annotation, both beginning with the same
                // fixed bytes; the description is converted from UTF-16 to ASCII below, which
                // halves it to 240 bytes.
                byte[] vehicleDescription = new byte[2 * 240];
                byte[] annotation = new byte[3000];
                // PIDHeaderIndex counts header slots kept so far across all ECUs, count counts
                // PIDs taken from the current ECU's list, and PIDListIndex is the index of the
                // next PID ID byte in binaryDataBytes.
                int PIDHeaderIndex = 0, ECUCount = 0, i = 0, count = 0;
                ushort PIDListIndex = 0;
                this.PIDHeaderData = new byte[0];
                this.PIDDatas = new byte[0];
                // Both sized by ECU count; totalPIDECUCount later rises as PIDs add graphs, while
                // PIDCountECU keeps the plain PID count.
                this.totalPIDECUCount = new ushort[lcmMovieFormatStructure.ECUID.Length];
                this.PIDCountECU = new int[lcmMovieFormatStructure.ECUID.Length, 1];

                // Value assigned to SCM Header Information..
                scannerMovieHeaderFormatStructure.ByteOrdering = 0;
                // From here on the header takes fixed constants; of the LCM header values only
                // Platform and CompressionType are copied, and the trigger fields are set to all
                // ones instead of the source TriggerPosition.
                scannerMovieHeaderFormatStructure.FileStamp = 1397507149;
                scannerMovieHeaderFormatStructure.YearIndex = scannerMovieHeaderFormatStructure.MakeIndex = scannerMovieHeaderFormatStructure.TestArea = scannerMovieHeaderFormatStructure.TestResult = 0xFFFFFC19;
                scannerMovieHeaderFormatStructure.Platform = lcmMovieFormatStructure.Platform;
                scannerMovieHeaderFormatStructure.CompressionType = lcmMovieFormatStructure.CompressionType;
                scannerMovieHeaderFormatStructure.BufferPosition = 0x1ff;
                scannerMovieHeaderFormatStructure.ViewType = 7;
                scannerMovieHeaderFormatStructure.TriggerPosition = 0xffffffff;
                scannerMovieHeaderFormatStructure.TriggeredPID = 0xffff;
                scannerMovieHeaderFormatStructure.TopPIDIndex = 0;
                scannerMovieHeaderFormatStructure.FileVersion = 5;
                // Encoding.Convert turns the 480-byte UTF-16 buffer into 240 ASCII bytes, one per
                // UTF-16 code unit, while the annotation keeps its UTF-16 bytes unchanged.
                scannerMovieHeaderFormatStructure.VehicleDescription = Encoding.Convert(Encoding.Unicode, Encoding.ASCII, this.VehicleDescriptionOrAnnotation(vehicleDescription));
                scannerMovieHeaderFormatStructure.Annotation = this.VehicleDescriptionOrAnnotation(annotation);
                scannerMovieHeaderFormatStructure.Magnification = 1;
                scannerMovieHeaderFormatStructure.UnitsConfiguration = 0;

                // PIDCount first holds the sum of the list lengths, data offset minus list offset
                // per ECU, one byte per PID ID; lists of 12 and 8 bytes give 20. This sum sizes
                // the header arrays and bounds the loop below, and is replaced by the written
                // count at the end.
                for (i = 0; i < lcmMovieFormatStructure.ECUID.Length; i++)
                {
                    this.PIDCountECU[i, 0] = totalPIDECUCount[i] = (ushort)(lcmMovieFormatStructure.PIDDataOffsetECU[i] - lcmMovieFormatStructure.PIDListOffsetECU[i]);
                    scannerMovieHeaderFormatStructure.PIDCount = (ushort)(scannerMovieHeaderFormatStructure.PIDCount + totalPIDECUCount[i]);
                }

                // Allocates one header slot per PID ID; PIDs with more than one graph grow the
                // arrays later.
                TotalNoOfPIDHeader();

                // The first ECU's data follows its list, so with an L-byte list the first sample
                // starts at index L of the rebased buffer; the cursors are set to L − 1 because
                // every reader pre-increments. The ushort cast keeps the low 16 bits of the
                // difference.
                this.m_graphDataPosition = this.m_PIDDataPosition = (uint)((ushort)(lcmMovieFormatStructure.PIDDataOffsetECU[0] - lcmMovieFormatStructure.PIDListOffsetECU[0]) - 1);

                // Rebasing makes positions relative to the list start; for the first ECU this
                // relies on its list beginning right after the offset tables, at PIDIDStart,
                // rather than being read from PIDListOffsetECU[0].
                byte[] PIDHeaderPacking = new byte[this.binaryDataBytes.Length - PIDIDStart];

                // Copy the bytes from the start of the PID list.
                Buffer.BlockCopy(this.binaryDataBytes, PIDIDStart, PIDHeaderPacking, StartPosition, PIDHeaderPacking.Length);

                this.binaryDataBytes = PIDHeaderPacking;

                // Sample row width for the first ECU, needed before any sample is read; the same
                // call sets isPID13Supported from this ECU's list.
                this.m_allPIDDataLength = this.GetDataLengthOfAllPIDS(ECUCount);

                PIDListIndex = 0;
                // One pass per PID ID. When count reaches the current ECU's list length the next
                // ECU is switched in before the PID is handled, so that same pass handles the new
                // ECU's first PID; with lists of 3 and 2, passes 0–2 use ECU 0 and pass 3 switches
                // and handles ECU 1's first PID.
                for (i = 0; i < scannerMovieHeaderFormatStructure.PIDCount; i++)
                {
                    if (PIDCountECU[ECUCount, 0] == count)
                    {
                        count = 0;
                        ECUCount++;

                        if (lcmMovieFormatStructure.ECUID.Length == ECUCount)
                        {
                            // Stops when passes remain but every ECU has been served.
                            break;
                        }

                        PIDListIndex = 0;
                        // Later ECUs are located by their stored list offset within the original
                        // file, not within the rebased buffer.
                        PIDIDStart = (int)lcmMovieFormatStructure.PIDListOffsetECU[ECUCount];
                        byte[] nextECUPIDList = new byte[this.originalBinaryDataBytes.Length - PIDIDStart];
                        Buffer.BlockCopy(this.originalBinaryDataBytes, PIDIDStart, nextECUPIDList, StartPosition, nextECUPIDList.Length);

                        this.binaryDataBytes = nextECUPIDList;
                        // Recomputed per ECU because each has its own list, so its own sample
                        // width and its own choice between the 0x13 and 0x1D tables.
                        this.m_allPIDDataLength = this.GetDataLengthOfAllPIDS(ECUCount);

                        PIDListIndex = 0;
                        this.m_graphDataPosition = this.m_PIDDataPosition = (uint)((ushort)(lcmMovieFormatStructure.PIDDataOffsetECU[ECUCount] - lcmMovieFormatStructure.PIDListOffsetECU[ECUCount]) - 1);
                    }

                    count++;
                    // Handles the PID ID at PIDListIndex; the chain advances PIDListIndex after
                    // the PID's last graph and leaves PIDHeaderIndex raised by the number of slots
                    // kept.
                    this.AddPIDHeaderData(ECUCount, decoderHeader, ref PIDHeaderIndex, ref PIDIDStart, ref PIDListIndex);
                }

                // Headers of PIDs 0x13, 0x1D, 0x4F and 0x50 used indexes but were not appended, so
                // they are subtracted; 25 indexes with 3 such graphs gives 22, the number of
                // records in PIDHeaderData.
                scannerMovieHeaderFormatStructure.PIDCount = (ushort)(PIDHeaderIndex - this.m_PID13or1DCount);

                // Pack the SCM Header Information.
                var scmHeaderPacking = CommonMethods.Unpack(scannerMovieHeaderFormatStructure);

                // Combine the Scanner Header Information hand the Scanner Header PID data..
                scmHeaderPacking = CommonMethods.Combine(scmHeaderPacking, this.PIDHeaderData);
                // Output layout: serialized SCM header, then all PID header records, then all
                // sample blocks in the same order as the headers.
                scmHeaderPacking = CommonMethods.Combine(scmHeaderPacking, this.PIDDatas);

                // Fill the MemoryStream with the values.
                outPutData = new MemoryStream(scmHeaderPacking);
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : SaveMovieFile() " + "Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Allocates the outer per-header arrays with one slot per PID ID, taken from the summed
        /// PIDCount; it has to run before the first AddPIDHeaderData, because PIDHeaderArrayResize
        /// grows relative to HeaderLength's current length.
        /// </summary>
        private void TotalNoOfPIDHeader()
        {
            this.m_PIDHeaderCount = scannerMovieHeaderFormatStructure.PIDCount;

            scannerPIDHeaderFormatStructure.HeaderLength = new ushort[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.Name = new byte[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.ConversionType = new ushort[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.PrimaryUnitsTextLength = new ushort[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.PrimaryUnits = new ushort[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.AlternateUnitsTextLength = new ushort[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.AlternateUnits = new ushort[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.PrimaryDecimals = new byte[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.AlternateDecimals = new byte[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.EquationTextLength = new ushort[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.Equation = new ushort[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.BaseEquationTokens = new byte[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.UnitsStringCount = new byte[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.UnitsStringnTextLength = new ushort[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.UnitsStringn = new ushort[m_PIDHeaderCount][];
            scannerPIDHeaderFormatStructure.GenericData = new byte[m_PIDHeaderCount][];

            PIDBytesStructure.PIDDataNoOfBytes = new ushort[m_PIDHeaderCount][];
            PIDBytesStructure.ScalingData = new string[m_PIDHeaderCount];
            PIDValueCount = new int[m_PIDHeaderCount];
        }

        /// <summary>
        /// BackUp PID Header Datas
        /// </summary>
        /// <param name="ECUCount">ECU count</param>
        /// <param name="decoderHeader">Decoder header</param>
        /// <param name="PIDHeaderIndex">PID HeaderIndex</param>
        /// <param name="PIDIDStart">PID Start</param>
        /// <param name="PIDCount">PID Count</param>
        private void AddPIDHeaderData(int ECUCount, LcmStructure.ReadLcmMovieFormat decoderHeader, ref int PIDHeaderIndex, ref int PIDIDStart, ref ushort PIDCount)
        {
            // PID ID for reading Information..
            byte PIDID = this.binaryDataBytes[PIDCount];
            try
            {
                int colMaxCount = 0;

                // Lookup key: "PID0x", then a "0", then the uppercase hex ID without padding; 0x0C
                // gives PID0x0C and 0x4F gives PID0x04F. A PID found in none of the tables adds no
                // header.
                string PID = "PID0x" + Convert.ToString(PIDID, 16).ToUpper().Insert(0, "0");

                // A bit-mapped match passes colMaxCount 0. The column count in
                // BitMappedGraphDetails starts at 2 and never equals 0, so a bit-mapped PID that
                // reaches its default case stops counting only at an empty column.
                DataRow[] dataRows = PIDListDetails.Tables[BITMappedPIDs].Select("PIDID='" + PID + "'");
                if (dataRows.Length > 0)
                {
                    colMaxCount = 0;
                    this.GetPIDDetails(ECUCount, PIDName, PIDUnit, PIDNoOfBytes, PIDScaling, ref PIDValueCount, ref PIDHeaderIndex,
                        false, true, PIDID, colMaxCount, ref PIDCount, dataRows);
                }
                else
                {
                    // Name-detail PIDs may define up to six graphs: colMaxCount 6 lets
                    // BitMappedGraphDetails count numbered columns 2 to 6.
                    DataRow[] nameDetailsRows = PIDListDetails.Tables[PIDNameDetails].Select("PIDID='" + PID + "'");

                    if (nameDetailsRows.Length > 0)
                    {
                        colMaxCount = 6;

                        this.GetPIDDetails(ECUCount, PIDName, PIDUnit, PIDNoOfBytes, PIDScaling, ref PIDValueCount, ref PIDHeaderIndex,
                            false, false, PIDID, colMaxCount, ref PIDCount, nameDetailsRows);
                    }
                    else
                    {
                        // Dependent PIDs get at most two graphs and use the PIDSubName and
                        // PIDSubUnit1 columns.
                        colMaxCount = 2;
                        string tableName = string.Empty;

                        // isPID13Supported was set for this ECU by GetDataLengthOfAllPIDS, which
                        // runs before the ECU's first PID is handled.
                        if (this.isPID13Supported)
                        {
                            tableName = PID0x013;
                        }
                        else
                        {
                            tableName = PID0x01D;
                        }

                        DataRow[] dependentPIDRows = PIDListDetails.Tables[tableName].Select("PIDID='" + PID + "'");
                        if (dependentPIDRows.Length > 0)
                        {
                            this.GetPIDDetails(ECUCount, PIDSubName, PIDSubUnit1, PIDNoOfBytes, PIDScaling, ref PIDValueCount, ref PIDHeaderIndex,
                                true, false, PIDID, colMaxCount, ref PIDCount, dependentPIDRows);
                        }
                    }
                }

                // For IDs from 65 (0x41) up, the header indexes of graphs marked unsupported are
                // given back; IDs without an entry in CheckTotalGraphstoDraw's table give back
                // none.
                if (PIDID >= 65)
                {
                    this.CheckTotalGraphstoDraw(PIDID, ref PIDHeaderIndex);
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : AddPIDHeaderData() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Get the PID Details from the XML file.
        /// </summary>
        /// <param name="ECUIDCount">ECUId count</param>
        /// <param name="nameColumn">Column name</param>
        /// <param name="unitColumn">Unit name</param>
        /// <param name="bytesColumn">Bytes Name</param>
        /// <param name="scalingColumn">Scaling Column</param>
        /// <param name="PIDValue">PID values</param>
        /// <param name="PIDHeaderIndex">PID Headerindex</param>
        /// <param name="isDependentPID">Boolean field</param>
        /// <param name="isBitMapped">Boolean</param>
        /// <param name="PIDID">PID id</param>
        /// <param name="colMaxCount">column count</param>
        /// <param name="PIDCount">PID COunt</param>
        /// <param name="dataRows">Data row collection</param>
        private void GetPIDDetails(int ECUIDCount, string nameColumn, string unitColumn, string bytesColumn, string scalingColumn, ref int[] PIDValue, ref int PIDHeaderIndex,
            bool isDependentPID, bool isBitMapped, byte PIDID, int colMaxCount, ref ushort PIDCount, DataRow[] dataRows)
        {
            // Two passes per PID: BitMappedGraphDetails decides the graph count and unit-word
            // count and grows the arrays, then GetPIDHeaderDataDetails builds each graph.
            // PIDGraphCount 2 is the first numbered column to probe, since graph 1 uses column 1.
            try
            {
                int PIDGraphCount = 2;
                int PIDCountLength = 0, primaryUnitsValue = 0;

                // Set to zero because BitMappedGraphDetails counts this PID's extra graph columns
                // in it.
                this.m_PIDHeaderCount = 0;

                // Get the PID details.
                this.BitMappedGraphDetails(PIDID, ref PIDCountLength, ref primaryUnitsValue, PIDGraphCount,
                    dataRows, ECUIDCount, bytesColumn, colMaxCount);

                // Get the PID Header Information..
                this.GetPIDHeaderDataDetails(ECUIDCount, PIDCountLength, isBitMapped, ref primaryUnitsValue,
                    nameColumn, unitColumn, bytesColumn, scalingColumn, dataRows, ref PIDValue, ref PIDHeaderIndex, isDependentPID, PIDID, ref PIDCount);
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : GetPIDDetails() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Get the PID Header Details from the written LCMStructure
        /// </summary>
        /// <param name="ECUIDCount">ECUId Count</param>
        /// <param name="PIDCountLength">PID Count length</param>
        /// <param name="isBitMapped">Need to collect the Bit mapped</param>
        /// <param name="primaryUnitsValue">Primary unit</param>
        /// <param name="nameColumn">Column name</param>
        /// <param name="unitColumn">PID Unit name</param>
        /// <param name="bytesColumn">PID bytes Name</param>
        /// <param name="scalingColumn">PID Scaling</param>
        /// <param name="dataRows">Data row for the PID</param>
        /// <param name="PIDValue">Value of the PID after Scaling.</param>
        /// <param name="PIDHeaderIndex">PID header Index.</param>
        /// <param name="isDependentPID">PID Dependent.</param>
        /// <param name="PIDID">PID ID.</param>
        /// <param name="PIDCount">PID Count.</param>
        private void GetPIDHeaderDataDetails(int ECUIDCount, int PIDCountLength, bool isBitMapped, ref int primaryUnitsValue,
            string nameColumn, string unitColumn, string bytesColumn, string scalingColumn, DataRow[] dataRows, ref int[] PIDValue,
            ref int PIDHeaderIndex, bool isDependentPID, byte PIDID, ref ushort PIDCount)
        {
            try
            {
                // nameCount numbers the graphs from 1 and picks the numbered columns, while the
                // loop variable numbers them from 0 and picks support flags and field widths.
                int nameCount = 1;

                // Get the PID Instant Graph..
                this.SetPIDGraphCount(PIDID);

                // Get the PID Header Information..
                for (int PIDGraphCount = 0; PIDGraphCount < PIDCountLength; PIDGraphCount++)
                {
                    // New arrays per graph: the header arrays keep references to them, so sharing
                    // one across graphs would make all graphs show the last graph's values.
                    byte[] PIDNameValue = new byte[80];
                    // Six zero bytes; for graphs where SetPrimaryUnits supplies no text, such as
                    // the second graph of 0x01, they become three zero unit words.
                    byte[] primaryUnitValues = new byte[6];

                    ushort[] primaryUnitsTextLength = new ushort[1];
                    ushort[] primaryUnits = new ushort[3];
                    ushort[] unitsStringTextLength = new ushort[1];

                    // These locals hide the column-name constants; SetPrimaryUnits may add the
                    // graph number to them, and for tables other than BITMappedPIDs they are set
                    // to the numbered columns again just below.
                    string PIDName = nameColumn;
                    string primaryUnit = string.Empty;
                    string PIDDataNoOfBytes = bytesColumn;
                    string PIDScaling = scalingColumn + nameCount;

                    // Set the Primary Units.
                    this.SetPrimaryUnits(PIDID, ref PIDName, primaryUnit, ref PIDDataNoOfBytes, nameCount, PIDGraphCount, primaryUnitValues,
                        ref primaryUnitsTextLength, ref primaryUnits, unitColumn, dataRows, isDependentPID, ref primaryUnitsValue);

                    // Get PID Name & Unit based on the count.
                    if (BITMappedPIDs != dataRows[0].Table.TableName)
                    {
                        PIDName = nameColumn + nameCount;
                        PIDDataNoOfBytes = bytesColumn + nameCount;

                        this.PIDBytesStructure.ScalingData[PIDHeaderIndex] = dataRows[0][PIDScaling].ToString();
                    }
                    else
                    {
                        this.PIDBytesStructure.ScalingData[PIDHeaderIndex] = string.Empty;
                    }

                    // Set the PID Name with Ecu ID..(Ex: Engine RPM(System Element).)
                    PIDNameValue = this.DisplayPIDName(dataRows[0][PIDName].ToString() + "[" + ECUID[ECUIDCount].ToString("X") + "]");

                    // Fill the remaining bytes with zero.(PID Name withmaximum of 80 Bytes.)
                    if (PIDNameValue.Length < 80)
                    {
                        byte[] PIDNamePacking = new byte[80 - PIDNameValue.Length];
                        PIDNameValue = CommonMethods.CombinePIDName(PIDNameValue, PIDNamePacking);
                    }

                    // Set the PID Display value
                    PIDValue[PIDHeaderIndex] = System.Convert.ToInt32(dataRows[0][PIDDataNoOfBytes]);

                    // Set the No of bytes for the PID.
                    unitsStringTextLength[0] = Convert.ToByte(dataRows[0][PIDDataNoOfBytes].ToString());

                    // Get the conversion type
                    this.scannerPIDHeaderFormatStructure.ConversionType[PIDHeaderIndex] = this.ConversionTypeValue(isBitMapped);

                    // Set the No of bytes for each PID.
                    this.PIDBytesStructure.PIDDataNoOfBytes[PIDHeaderIndex] = unitsStringTextLength;

                    // Write the PID Name
                    this.scannerPIDHeaderFormatStructure.Name[PIDHeaderIndex] = PIDNameValue;

                    // Set the length of the Primary Unit
                    this.scannerPIDHeaderFormatStructure.PrimaryUnitsTextLength[PIDHeaderIndex] = primaryUnitsTextLength;

                    // set the Primary Units value
                    this.scannerPIDHeaderFormatStructure.PrimaryUnits[PIDHeaderIndex] = primaryUnits;

                    #region Default Values

                    // The chained assignment puts one zero array in all three slots, and the next
                    // statement one one-byte array in three more; these arrays are only read
                    // afterwards.
                    this.scannerPIDHeaderFormatStructure.AlternateUnitsTextLength[PIDHeaderIndex] =
                        this.scannerPIDHeaderFormatStructure.EquationTextLength[PIDHeaderIndex] =
                        this.scannerPIDHeaderFormatStructure.UnitsStringnTextLength[PIDHeaderIndex] = this.DefaultValues(2);
                    this.scannerPIDHeaderFormatStructure.PrimaryDecimals[PIDHeaderIndex] =
                        this.scannerPIDHeaderFormatStructure.AlternateDecimals[PIDHeaderIndex] =
                        this.scannerPIDHeaderFormatStructure.UnitsStringCount[PIDHeaderIndex] = new byte[1];
                    // 1000 zero bytes of equation tokens per graph, the largest part of each
                    // header record.
                    this.scannerPIDHeaderFormatStructure.BaseEquationTokens[PIDHeaderIndex] = new byte[1000];
                    this.scannerPIDHeaderFormatStructure.GenericData[PIDHeaderIndex] = this.DefaultValuesGenericData();

                    #endregion

                    // Unsupported graphs of multi-graph PIDs get neither header nor data, but
                    // still take a header index until CheckTotalGraphstoDraw gives it back.
                    if (CheckDependedntGraphs(PIDGraphCount, PIDID))
                    {
                        // Initialize PID Header Length.
                        byte[] PIDHeader = this.PIDHeaderInformations(PIDHeaderIndex, primaryUnitsValue);

                        // Combine the PID Heder Length with Information
                        byte[] PIDData = this.PIDDatasWithSamples(PIDID, PIDHeaderIndex, isBitMapped, nameCount);

                        // set the Total PID Header Length
                        switch (PIDID)
                        {
                            case 0x13:
                            case 0x1D:
                            case 0x4F:
                            case 0x50:
                                this.m_PID13or1DCount++;
                                break;

                            default:
                                // Header and data are appended together, keeping the n-th header
                                // matched with the n-th sample block.
                                this.PIDHeaderData = CommonMethods.Combine(this.PIDHeaderData, PIDHeader);
                                this.PIDDatas = CommonMethods.Combine(this.PIDDatas, PIDData);
                                break;
                        }
                    }

                    // Updating Memory Start Index for the PID Datas
                    if (PIDCountLength == nameCount)
                    {
                        this.m_graphDataPosition = this.m_PIDDataPosition;
                        this.m_PIDDataPosition = this.m_graphDataPosition += System.Convert.ToByte(dataRows[0][bytesColumn]);
                        PIDCount++;
                    }
                    else
                    {
                        this.IncrementPIDDataCount(PIDGraphCount, PIDID);
                    }

                    PIDHeaderIndex++;
                    nameCount++;

                    // Kept equal to PIDHeaderIndex so the sampling methods, which get no index
                    // parameter, find this graph's width and scaling text.
                    this.m_PIDHeaderIndex++;
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : GetPIDHeaderDataDetails() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Resize the array variable based on new PID Header count
        /// </summary>
        /// <param name="PIDHeaderCount">no of PIDHeaderCount</param>
        private void PIDHeaderArrayResize(int PIDHeaderCount)
        {
            // Increment the Pid Header count.
            PIDHeaderCount += scannerPIDHeaderFormatStructure.HeaderLength.Length;

            // Resize the variables.
            Array.Resize<ushort[]>(ref scannerPIDHeaderFormatStructure.HeaderLength, PIDHeaderCount);
            // Grows every per-header array by the given number of slots beyond the current length
            // of HeaderLength, which matches the others; existing entries are kept and 0 leaves
            // the sizes unchanged. 20 slots grown by 3 give 23.
            Array.Resize<byte[]>(ref scannerPIDHeaderFormatStructure.Name, PIDHeaderCount);
            Array.Resize<ushort[]>(ref scannerPIDHeaderFormatStructure.ConversionType, PIDHeaderCount);
            Array.Resize<ushort[]>(ref scannerPIDHeaderFormatStructure.PrimaryUnitsTextLength, PIDHeaderCount);
            Array.Resize<ushort[]>(ref scannerPIDHeaderFormatStructure.PrimaryUnits, PIDHeaderCount);
            Array.Resize<ushort[]>(ref scannerPIDHeaderFormatStructure.AlternateUnitsTextLength, PIDHeaderCount);
            Array.Resize<ushort[]>(ref scannerPIDHeaderFormatStructure.AlternateUnits, PIDHeaderCount);
            Array.Resize<byte[]>(ref scannerPIDHeaderFormatStructure.PrimaryDecimals, PIDHeaderCount);
            Array.Resize<byte[]>(ref scannerPIDHeaderFormatStructure.AlternateDecimals, PIDHeaderCount);
            Array.Resize<ushort[]>(ref scannerPIDHeaderFormatStructure.EquationTextLength, PIDHeaderCount);
            Array.Resize<ushort[]>(ref scannerPIDHeaderFormatStructure.Equation, PIDHeaderCount);
            Array.Resize<byte[]>(ref scannerPIDHeaderFormatStructure.BaseEquationTokens, PIDHeaderCount);
            Array.Resize<byte[]>(ref scannerPIDHeaderFormatStructure.UnitsStringCount, PIDHeaderCount);
            Array.Resize<ushort[]>(ref scannerPIDHeaderFormatStructure.UnitsStringnTextLength, PIDHeaderCount);
            Array.Resize<ushort[]>(ref scannerPIDHeaderFormatStructure.UnitsStringn, PIDHeaderCount);
            Array.Resize<byte[]>(ref scannerPIDHeaderFormatStructure.GenericData, PIDHeaderCount);

            // Widths, scaling texts and PIDValueCount are indexed by header index as well, so they
            // must grow with the header arrays.
            Array.Resize<ushort[]>(ref PIDBytesStructure.PIDDataNoOfBytes, PIDHeaderCount);

            // Set the Scaling Value..
            Array.Resize<string>(ref PIDBytesStructure.ScalingData, PIDHeaderCount);
            Array.Resize<int>(ref PIDValueCount, PIDHeaderCount);
        }

        /// <summary>
        /// Collect the PID Header information
        /// </summary>
        /// <param name="PIDHeaderIndex">PID Headerindex</param>
        /// <param name="primaryUnitsValue">Primary unit</param>
        /// <returns>PID Header</returns>
        private byte[] PIDHeaderInformations(int PIDHeaderIndex, int primaryUnitsValue)
        {
            // PID Header Length.
            byte[] PIDBytes = { };
            // Serializes header slot PIDHeaderIndex into one record: 80-byte name, conversion
            // type, units text length, primaryUnitsValue unit words, alternate units length, two
            // decimals bytes, equation length, 1000 token bytes, units string count and length, 10
            // generic bytes, all behind a 16-bit length that counts itself. Only element 0 of each
            // length array is written.
            byte[] PIDHeader = { };
            try
            {
                ushort[] PIDHeaderCount = new ushort[1];
                ushort[] ConversionType = new ushort[1];
                ushort[] PrimaryUnitsTextLength = new ushort[1];
                ushort[] AlternateUnitsTextLength = new ushort[1];
                ushort[] EquationTextLength = new ushort[1];
                ushort[] UnitsStringnTextLength = new ushort[1];

                ConversionType[0] = this.scannerPIDHeaderFormatStructure.ConversionType[PIDHeaderIndex][0];
                PrimaryUnitsTextLength[0] = this.scannerPIDHeaderFormatStructure.PrimaryUnitsTextLength[PIDHeaderIndex][0];
                AlternateUnitsTextLength[0] = this.scannerPIDHeaderFormatStructure.AlternateUnitsTextLength[PIDHeaderIndex][0];
                EquationTextLength[0] = this.scannerPIDHeaderFormatStructure.EquationTextLength[PIDHeaderIndex][0];
                UnitsStringnTextLength[0] = this.scannerPIDHeaderFormatStructure.UnitsStringnTextLength[PIDHeaderIndex][0];

                byte[] PIDPrimaryUnits = { };

                // Only the first primaryUnitsValue words are written even when PrimaryUnits holds
                // more; the default units case pads to six words but writes two. BitConverter
                // gives each word's bytes in the machine's byte order.
                for (int PIDUnitsCount = 0; PIDUnitsCount < primaryUnitsValue; PIDUnitsCount++)
                {
                    // Collecting the Bytes of the PID EQuation.
                    PIDPrimaryUnits = CommonMethods.Combine(PIDPrimaryUnits,
                        BitConverter.GetBytes(this.scannerPIDHeaderFormatStructure.PrimaryUnits[PIDHeaderIndex][PIDUnitsCount]));
                }

                // PID Name.
                PIDBytes = CommonMethods.Combine(PIDBytes, this.scannerPIDHeaderFormatStructure.Name[PIDHeaderIndex]);

                // Set the Conversion Type.
                PIDBytes = CommonMethods.CombineByteToUInt16(PIDBytes, ConversionType);

                // Set the PID Primary Unit Length.
                PIDBytes = CommonMethods.CombineByteToUInt16(PIDBytes, PrimaryUnitsTextLength);

                // Set the Primary Units.
                PIDBytes = CommonMethods.Combine(PIDBytes, PIDPrimaryUnits);

                // Set the Default Alternate Unit Length
                PIDBytes = CommonMethods.CombineByteToUInt16(PIDBytes, AlternateUnitsTextLength);

                // Set the Default Primary Decimals.
                PIDBytes = CommonMethods.Combine(PIDBytes, this.scannerPIDHeaderFormatStructure.PrimaryDecimals[PIDHeaderIndex]);

                // Set the Alternate Decimals.
                PIDBytes = CommonMethods.Combine(PIDBytes, this.scannerPIDHeaderFormatStructure.AlternateDecimals[PIDHeaderIndex]);

                // Set the Default Equation Text length.(Equation length is default.Default length is 2.)
                PIDBytes = CommonMethods.CombineByteToUInt16(PIDBytes, EquationTextLength);

                // Refer BaseEquationTokens array Variable.(Need to be default. Length is 1000.)
                // BaseEquation is a short tokenized text version of the Equation Text string.
                PIDBytes = CommonMethods.Combine(PIDBytes, this.scannerPIDHeaderFormatStructure.BaseEquationTokens[PIDHeaderIndex]);

                // Units String Count.(Refer UnitsString Array Variable)
                PIDBytes = CommonMethods.Combine(PIDBytes, this.scannerPIDHeaderFormatStructure.UnitsStringCount[PIDHeaderIndex]);

                // Units String n   length (Refer UnitsString Array Variable)
                PIDBytes = CommonMethods.CombineByteToUInt16(PIDBytes, UnitsStringnTextLength);

                // Last 10 bytes with zeros.(Refer GenericData Array Variable)
                PIDBytes = CommonMethods.Combine(PIDBytes, this.scannerPIDHeaderFormatStructure.GenericData[PIDHeaderIndex]);

                // With two bytes per ushort, a record with 2 unit words is
                // 80+2+2+4+2+1+1+2+1000+1+2+10 = 1107 bytes, so the prefix holds 1109.
                PIDHeaderCount[0] = (ushort)(PIDBytes.Length + 2); // since we need to include 2 byte count itself.

                // Add two bytes for the PID header count.
                PIDHeader = CommonMethods.CombineUInt16ToByte(PIDHeaderCount, PIDBytes);
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : PIDHeaderInformations() " + "Error Message : " + ex.Message.ToString());
                throw;
            }

            return PIDHeader;
        }

        /// <summary>
        /// TotalSamples of the Each PID Information..
        /// </summary>
        /// <param name="PIDID">PID ID</param>
        /// <param name="PIDHeaderIndex">PID HeaderIndex</param>
        /// <param name="isBitMapped">Boolean</param>
        /// <param name="PIDNameCount">PID Name Count</param>
        /// <returns>PID Header Value</returns>
        private byte[] PIDDatasWithSamples(byte PIDID, int PIDHeaderIndex, bool isBitMapped, int PIDNameCount)
        {
            // Sample count.
            this.scannnerPIDDataFormatStructure.SampleCount = this.lcmMovieFormatStructure.SampleCount;

            // Block layout: 4-byte data length, 4-byte sample count, then 4 bytes per sample, so 8
            // + 4 × SampleCount bytes; 3 samples give 20. Samples not written stay zero.
            byte[] PIDDataCount = new byte[4 * this.lcmMovieFormatStructure.SampleCount + 8];
            try
            {
                int updateCount = 0;

                // Get the PID Data Bytes.
                uint PIDDataBytes = 0;
                // PIDDataNoOfBytes holds a one-element array per graph, so the sum is the graph's
                // width itself; it is passed on to DataFramingForPID.
                for (int i = 0; i < this.PIDBytesStructure.PIDDataNoOfBytes[PIDHeaderIndex].Length; i++)
                {
                    PIDDataBytes += this.PIDBytesStructure.PIDDataNoOfBytes[PIDHeaderIndex][i];
                }

                // Collect the Header Information....
                this.DataFramingForPID(this.m_PIDCount, this.m_graphDataPosition, ref PIDDataCount, ref updateCount, PIDDataBytes, isBitMapped, PIDID, PIDNameCount);

                // Counts blocks built; the count is not read by the code shown here.
                this.m_PIDScalingCount++;
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : PIDDatasWithSamples() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }

            return PIDDataCount;
        }

        /// <summary>
        /// Get the PID bytes.
        /// </summary>
        /// <param name="ECUNo">No of ECU</param>
        /// <returns>Data length for the all PID's</returns>
        private int GetDataLengthOfAllPIDS(int ECUNo)
        {
            byte PIDValue = 0;
            int PIDLength = 0;
            try
            {
                // Scans the first totalPIDECUCount[ECUNo] bytes of the rebased buffer, which is
                // this ECU's PID list, adding each PID's unnumbered width column from whichever
                // table holds it; widths 2, 1 and 4 give a 7-byte sample row. IDs found in no
                // table add nothing.
                int count = 0;
                if (ECUNo == 0)
                {
                    this.m_PIDCount = count;
                }

                // Read before any PID of this ECU has raised the count, so it is still the list
                // length in bytes.
                int PIDCountInEachECU = this.totalPIDECUCount[ECUNo];

                for (int i = 0; i < PIDCountInEachECU; i++)
                {
                    PIDValue = this.binaryDataBytes[count];
                    bool isPID13Value = false;

                    string PIDName = "PID0x" + Convert.ToString(PIDValue, 16).ToUpper().Insert(0, "0");
                    DataRow[] dataRows = PIDListDetails.Tables[BITMappedPIDs].Select("PIDID='" + PIDName + "'");
                    if (dataRows.Length > 0)
                    {
                        PIDLength = PIDLength + Convert.ToInt32(dataRows[0][PIDNoOfBytes]);

                        // When found in the bit-mapped table, 0x13 sets isPID13Supported and 0x1D
                        // clears it, so the later of the two in the list decides; an ECU with
                        // neither keeps the previous ECU's choice.
                        if (PIDValue == 0x13)
                        {
                            this.isPID13Supported = true;
                        }
                        else if (PIDValue == 0x1d)
                        {
                            this.isPID13Supported = false;
                        }
                    }
                    else
                    {
                        DataRow[] nameDetailsRows = this.PIDListDetails.Tables[PIDNameDetails].Select("PIDID='" + PIDName + "'");

                        if (nameDetailsRows.Length > 0)
                        {
                            PIDLength = PIDLength + Convert.ToInt32(nameDetailsRows[0][PIDNoOfBytes]);
                        }
                        else
                        {
                            string tableName = string.Empty;
                            if (isPID13Value)
                            {
                                tableName = PID0x013;
                            }
                            else
                            {
                                tableName = PID0x01D;
                            }

                            DataRow[] dependentPIDRows = this.PIDListDetails.Tables[tableName].Select("PIDID='" + PIDName + "'");
                            if (dependentPIDRows.Length > 0)
                            {
                                PIDLength = PIDLength + Convert.ToInt32(dependentPIDRows[0][PIDNoOfBytes]);
                            }
                        }
                    }

                    count++;
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : GetDataLengthOfAllPIDS() " + "PID ID : " + PIDValue
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }

            return PIDLength;
        }

        /// <summary>
        /// Calculate the Total Possible Value count
        /// </summary>
        /// <returns>Value</returns>
        private int CalculateSampleDatalength()
        {
            int datalength = 0;

            for (int i = 0; i < this.scannnerPIDDataFormatStructure.SampleCount; i++)
            {
                for (int j = 0; j < this.PIDBytesStructure.PIDDataNoOfBytes[i].Length; j++)
                {
                    for (int k = 0; k < this.PIDBytesStructure.PIDDataNoOfBytes[j].Length; k++)
                    {
                        datalength += PIDBytesStructure.PIDDataNoOfBytes[j][k];
                    }
                }
            }

            return datalength;
        }

        /// <summary>
        /// Scaling value for the each PID
        /// </summary>
        /// <param name="value">Value </param>
        /// <param name="PIDID">PID ID</param>
        /// <param name="index">PID count</param>
        /// <returns>value</returns>
        private float GetScalingValue(byte[] value, byte PIDID, int index)
        {
            // Builds the raw value most significant byte first from the four bytes, replaces every
            // capital X in the scaling text with it and evaluates the text with a new JScript
            // engine. Bytes 00 00 1A F8 give 6904, and a text of (X/4) becomes (6904/4), which
            // evaluates to 1726.
            double dataValue = 0;

            try
            {
                // Get the Total value of the PID Value Count.
                uint rawValue = (uint)value[0] << 24 | (uint)value[1] << 16 | (uint)value[2] << 8 | value[3];

                string scaling = string.Empty;
                // The X/65535 override replaces the table text for the listed IDs when PID 0x4F
                // set the flag for this graph index, and for 0x10 once PID 0x50 was non-zero; raw
                // 32768 then gives about 0.5.
                if (isPID4FSupported[index] && ((PIDID >= 0x24 && PIDID <= 0x2B) || (PIDID >= 0x34 && PIDID <= 0x3B) || PIDID == 0x44))
                {
                    scaling = "(X/65535)";
                }
                else if (this.isPID50Supported && PIDID == 0x10)
                {
                    scaling = "(X/65535)";
                }
                else
                {
                    // Read through m_PIDHeaderIndex, so it must point at the current graph;
                    // bit-mapped graphs, whose text is empty, do not reach this method because
                    // DataFramingForPID sends them to CheckPIDBitValue.
                    scaling = PIDBytesStructure.ScalingData[m_PIDHeaderIndex];
                }

                scaling = scaling.Replace("X", rawValue.ToString());

                // Create the Jscript eval engine.
                VsaEngine ve = VsaEngine.CreateEngine();

                // Evaluvate the PID value..
                dataValue = Convert.ToDouble(Microsoft.JScript.Eval.JScriptEvaluate(scaling, ve));
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : GetScalingValue() " + "PID ID : " + PIDID + " Error Message : " + ex.Message.ToString());
                throw;
            }

            // Returned as float; SetPIDDataValue then truncates it to int.
            return (float)dataValue;
        }

        /// <summary>
        /// Start Framing the PIDHeader Datas
        /// </summary>
        /// <param name="PIDCount">PID Count</param>
        /// <param name="count">Count</param>
        /// <param name="PIDDatas">PID Datas</param>
        /// <param name="updateCount">Update Count</param>
        /// <param name="totalPIDLength">PID Length</param>
        /// <param name="isBitMapped">Bool</param>
        /// <param name="PIDID">PID ID</param>
        /// <param name="PIDNameCount">PID Name Count</param>
        private void DataFramingForPID(int PIDCount, uint count, ref byte[] PIDDatas, ref int updateCount,
            uint totalPIDLength, bool isBitMapped, byte PIDID, int PIDNameCount)
        {
            try
            {
                // count is the read cursor for sample 0 of this graph; each pass reads one sample
                // and moves count by a whole sample row, so the same field is read in every
                // sample.
                int SampleCount = Convert.ToInt32(scannnerPIDDataFormatStructure.SampleCount);

                // DataLength equals the whole block size, 8 + 4 × samples, which is also the size
                // PIDDatasWithSamples allocated.
                scannnerPIDDataFormatStructure.DataLength = Convert.ToUInt32((SampleCount * 4) + 8);

                // Writes the 8 block-header bytes at indexes 0–7 and leaves updateCount at 7, so
                // the first sample goes to 8–11.
                this.SetPIDDatas(0, ref updateCount, ref PIDDatas, true);

                // Write PID Datas
                for (int j = Convert.ToInt32(scannnerPIDDataFormatStructure.SampleCount), i = 0; i < j; i++)
                {
                    // Check because for Gear no condition checking needed for PID 19,29 so set default in Set Scanner Datas..
                    if (isBitMapped)
                    {
                        // Read Count for Bit Converting PIDs.
                        this.CheckPIDBitValue(PIDID, PIDNameCount, ref count, ref updateCount,
                            ref PIDDatas, ref j, i);

                        // PID 19 and 29 only read the first sample.
                        if (PIDID == 0x13 || PIDID == 0x1D)
                        {
                            break;
                        }

                        // CheckPIDBitValue moved count past the one byte it read, so the rest of
                        // the row is added: with a 20-byte row and a 1-byte field the cursor moves
                        // 19 more and lands on the same field of the next sample.
                        count += (uint)(this.m_allPIDDataLength - this.PIDValueCount[this.m_PIDHeaderIndex]);
                    }
                    else
                    {
                        // count goes by value, so the reads inside do not move it and the full row
                        // width is added here; j goes by reference, and on short data the reader
                        // sets it to the current sample index, which ends the loop.
                        this.SetPIDDataValue(count, ref PIDDatas, ref updateCount, PIDID, PIDNameCount - 1, ref j, i);
                        count = (uint)(count + this.m_allPIDDataLength);
                    }
                }

                updateCount = updateCount + 1;
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : DataFramingForPID() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Conversion type value for the each PID
        /// </summary>
        /// <param name="isBitMapped">Bit mapped is enable or disable</param>
        /// <returns>value</returns>
        private ushort[] ConversionTypeValue(bool isBitMapped)
        {
            // Bit-mapped graphs get 3, or 0x300, which is 3 with its two bytes swapped, under the
            // other ordering; scaled graphs get 0 under either ordering.
            ushort[] conversionType = new ushort[1];

            if (isBitMapped)
            {
                if (scannerMovieHeaderFormatStructure.ByteOrdering == 0)
                {
                    conversionType[0] = 3;
                }
                else
                {
                    conversionType[0] = 0x300;
                }
            }
            else
            {
                if (scannerMovieHeaderFormatStructure.ByteOrdering == 0)
                {
                    conversionType[0] = 0;
                }
                else
                {
                    conversionType[0] = 0;
                }
            }

            return conversionType;
        }

        /// <summary>
        /// Display the PID name with the valid length
        /// </summary>
        /// <param name="PIDNameDisplay">PID Name</param>
        /// <returns>values</returns>
        private byte[] DisplayPIDName(string PIDNameDisplay)
        {
            // Appends a zero character after each of the first 40 characters, so "RPM[10]" becomes
            // R, zero, P, zero and so on, 14 characters in all; longer names are cut at 40
            // characters. The caller pads the converted bytes to 80.
            string displayName = string.Empty;

            try
            {
                // Get the PID Name as per our requirement.
                for (int i = 0; i < 40; i++)
                {
                    if (i == PIDNameDisplay.Length)
                    {
                        break;
                    }

                    displayName = displayName + PIDNameDisplay.Substring(i, 1) + '\0';
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : DisplayPIDName() " + "Error Message : " + ex.Message.ToString());
                throw;
            }

            // Return the converted PIDname to Byte array.
            return CommonMethods.ConvertStringToByteArray(displayName);
        }

        /// <summary>
        /// Collect the PID Datavalues form the Original Data..
        /// </summary>
        /// <param name="count">Count</param>
        /// <param name="PIDDatas">PIDDatas</param>
        /// <param name="updateCount">Update count</param>
        /// <param name="PIDID">Pid IDs</param>
        /// <param name="PIDNameCount">PID Name count</param>
        /// <param name="valueLength">Value Length</param>
        /// <param name="sampleCount">Sample count</param>
        private void SetPIDDataValue(uint count, ref byte[] PIDDatas, ref int updateCount, byte PIDID, int PIDNameCount, ref int valueLength, int sampleCount)
        {
            // Reads the field just after cursor count for the current graph, scales it and writes
            // the result as four bytes at updateCount + 1 to + 4. Under ordering 0 fields of 1–3
            // bytes are right-aligned in the 4-byte buffer: 2 bytes 1A F8 become 00 00 1A F8, raw
            // 6904; a width outside 1–4 reads nothing and scales raw 0.
            try
            {
                byte[] tempPIDValues = new byte[4], PIDValues = new byte[4];

                // PID 0x4f and 0x50 only set the support flags.
                if (PIDID == 0x4f)
                {
                    // 0x4F and 0x50 look only at the first byte of their field and write no
                    // sample, leaving their block's samples zero; once set, a flag stays set for
                    // the rest of the conversion.
                    if (binaryDataBytes[++count] > 0)
                    {
                        // PIDNameCount arrives already zero-based here, so the flag index is the
                        // graph index that GetScalingValue checks for later PIDs.
                        this.isPID4FSupported[PIDNameCount] = true;
                    }
                }
                else if (PIDID == 0x50)
                {
                    if (binaryDataBytes[++count] > 0)
                    {
                        this.isPID50Supported = true;
                    }
                }
                else
                {
                    try
                    {
                        if (scannerMovieHeaderFormatStructure.ByteOrdering == 0)
                        {
                            #region Bitshifting based on the No. of bytes.

                            if (PIDValueCount[this.m_PIDHeaderIndex] < 4)
                            {
                                if (PIDValueCount[this.m_PIDHeaderIndex] == 1)
                                {
                                    tempPIDValues[3] = binaryDataBytes[++count];
                                }
                                else if (PIDValueCount[this.m_PIDHeaderIndex] == 2)
                                {
                                    tempPIDValues[2] = binaryDataBytes[++count];
                                    tempPIDValues[3] = binaryDataBytes[++count];
                                }
                                else if (PIDValueCount[this.m_PIDHeaderIndex] == 3)
                                {
                                    tempPIDValues[1] = binaryDataBytes[++count];
                                    tempPIDValues[2] = binaryDataBytes[++count];
                                    tempPIDValues[3] = binaryDataBytes[++count];
                                }
                            }
                            else if (PIDValueCount[this.m_PIDHeaderIndex] == 4)
                            {
                                tempPIDValues[0] = binaryDataBytes[++count];
                                tempPIDValues[1] = binaryDataBytes[++count];
                                tempPIDValues[2] = binaryDataBytes[++count];
                                tempPIDValues[3] = binaryDataBytes[++count];
                            }

                            #endregion

                            // Scaling for the each PID
                            // Get the Total value count of the PID.
                            float value = this.GetScalingValue(tempPIDValues, PIDID, PIDNameCount);

                            // The cast to int truncates toward zero, so 1726.75 becomes 1726; the
                            // four bytes go out in the order ConvertInt32ToByteArray returns them.
                            PIDValues = CommonMethods.ConvertInt32ToByteArray((int)value);

                            // fill the PIDDatas
                            PIDDatas[++updateCount] = PIDValues[0];
                            PIDDatas[++updateCount] = PIDValues[1];
                            PIDDatas[++updateCount] = PIDValues[2];
                            PIDDatas[++updateCount] = PIDValues[3];
                        }
                        else
                        {
                            #region Bitshifting based on the No. of bytes.

                            // The other ordering left-aligns the field bytes in the buffer and
                            // writes the four result bytes in reverse order.
                            if (PIDValueCount[this.m_PIDHeaderIndex] < 4)
                            {
                                if (this.PIDValueCount[this.m_PIDHeaderCount] == 1)
                                {
                                    tempPIDValues[0] = binaryDataBytes[++count];
                                }
                                else if (PIDValueCount[this.m_PIDHeaderIndex] == 2)
                                {
                                    tempPIDValues[0] = binaryDataBytes[++count];
                                    tempPIDValues[1] = binaryDataBytes[++count];
                                }
                                else if (PIDValueCount[this.m_PIDHeaderIndex] == 3)
                                {
                                    tempPIDValues[0] = binaryDataBytes[++count];
                                    tempPIDValues[1] = binaryDataBytes[++count];
                                    tempPIDValues[2] = binaryDataBytes[++count];
                                }
                            }
                            else if (PIDValueCount[this.m_PIDHeaderIndex] == 4)
                            {
                                tempPIDValues[0] = binaryDataBytes[++count];
                                tempPIDValues[1] = binaryDataBytes[++count];
                                tempPIDValues[2] = binaryDataBytes[++count];
                                tempPIDValues[3] = binaryDataBytes[++count];
                            }

                            #endregion

                            // Scaling for the each PID
                            // Get the Total value count of the PID.
                            float value = GetScalingValue(tempPIDValues, PIDID, PIDNameCount);

                            PIDValues = CommonMethods.ConvertInt32ToByteArray((int)value);

                            // fill the PIDDatas
                            PIDDatas[++updateCount] = PIDValues[3];
                            PIDDatas[++updateCount] = PIDValues[2];
                            PIDDatas[++updateCount] = PIDValues[1];
                            PIDDatas[++updateCount] = PIDValues[0];
                        }
                    }
                    catch (IndexOutOfRangeException ex)
                    {
                        // A read or write past the end of an array is logged, not rethrown:
                        // setting valueLength to the current sample index ends the caller's sample
                        // loop, and the rest of the block stays zero.
                        this.errorMessage.AppendLine("Function name : SetPIDDataValue() " + "PID ID : " + PIDID
                            + " Error Message : " + ex.Message.ToString() + "LCM Movie Data is less than Sample Count");
                        valueLength = sampleCount;
                        return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : SetPIDDataValue() " + "PID ID : " + PIDID + " Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Set the Bit Mapped Graph Details
        /// </summary>
        /// <param name="PIDID">PID ID</param>
        /// <param name="PIDCountLength">PID Length</param>
        /// <param name="primaryUnitsValue">Primary unit value</param>
        /// <param name="nameCount">Name Count</param>
        /// <param name="dataRows">Data Rows</param>
        /// <param name="ECUIDCount">ECU Id Count</param>
        /// <param name="bytesColumn">Column Name</param>
        /// <param name="colMaxCount">Column Max Count</param>
        private void BitMappedGraphDetails(byte PIDID, ref int PIDCountLength, ref int primaryUnitsValue, int nameCount, DataRow[] dataRows,
            int ECUIDCount, string bytesColumn, int colMaxCount)
        {
            // Sets PIDCountLength, the number of graphs, and primaryUnitsValue, the number of unit
            // words per header, and grows the header arrays for graphs beyond the PID's own slot.
            // Listed IDs have fixed counts; 0x01 gets two graphs, one extra slot and one more
            // header for its ECU.
            try
            {
                switch (PIDID)
                {
                    case 0x01:
                        this.totalPIDECUCount[ECUIDCount]++;
                        this.PIDHeaderArrayResize(1);
                        PIDCountLength = 2;
                        primaryUnitsValue = 3;
                        break;

                    case 0x1E:
                        PIDCountLength = 1;
                        primaryUnitsValue = 3;
                        break;

                    case 0x51:
                        PIDCountLength = 1;
                        primaryUnitsValue = 47;
                        break;

                    case 0x1C:
                        PIDCountLength = 1;
                        primaryUnitsValue = 98;
                        break;

                    case 0x5F:
                        PIDCountLength = 1;
                        primaryUnitsValue = 17;
                        break;

                    // 0x03 and 0x4F also get an extra slot for their second graph here, without
                    // raising totalPIDECUCount.
                    case 0x03:
                        this.PIDHeaderArrayResize(1);
                        PIDCountLength = 2;
                        primaryUnitsValue = 19;
                        break;

                    case 0x12:
                        PIDCountLength = 1;
                        primaryUnitsValue = 11;
                        break;

                    // 0x4F and 0x50 leave primaryUnitsValue at 0, so their headers would carry no
                    // unit words; their headers are not written in any case.
                    case 0x4F:
                        this.PIDHeaderArrayResize(1);
                        PIDCountLength = 2;
                        break;

                    case 0x50:
                        PIDCountLength = 1;
                        break;

                    // 101 (0x65) has four graphs whose slots are added by SetPIDGraphCount, not
                    // here.
                    case 101:
                        primaryUnitsValue = 17;
                        PIDCountLength = 4;
                        break;

                    // 125 and 126 have one graph with ten unit words, matching the ten-word option
                    // text set in SetPrimaryUnits.
                    case 125:
                    case 126:
                        primaryUnitsValue = 10;
                        PIDCountLength = 1;
                        break;

                    // For above PID not having out unitA rows
                    case 102:
                        // 102 (0x66) has two graphs; its slots also come from SetPIDGraphCount.
                        primaryUnitsValue = 2;
                        PIDCountLength = 2;
                        break;

                    // Counts non-empty numbered width columns from 2 upward, stopping at the first
                    // empty one or after column colMaxCount. With colMaxCount 6 and columns 1–3
                    // filled, columns 2 and 3 count and column 4 is empty, giving 2 extra graphs
                    // and PIDCountLength 3; with colMaxCount 2 only column 2 is probed.
                    default:
                        while (!string.IsNullOrEmpty(dataRows[0][bytesColumn + nameCount].ToString()))
                        {
                            this.m_PIDHeaderCount++;

                            if (nameCount == colMaxCount)
                            {
                                break;
                            }

                            nameCount++;
                        }

                        // For PIDs which can return values (55,56,57,58,6,7,8 and 9)
                        if ((PIDID >= 0x55 && PIDID <= 0x58) || (PIDID >= 0x06 && PIDID <= 0x09))
                        {
                            // For these IDs the extra graphs are kept only when the bank-sensor
                            // flags allow; otherwise the count drops to 0 and the PID keeps one
                            // graph.
                            if (!this.CheckPID55to58And6to9(ref this.m_PIDHeaderCount, PIDID))
                            {
                                this.m_PIDHeaderCount = 0;
                            }
                        }

                        // Extra graphs add slots and raise the ECU's header count by the same
                        // amount.
                        if (this.m_PIDHeaderCount != 0)
                        {
                            this.PIDHeaderArrayResize(this.m_PIDHeaderCount);
                            this.totalPIDECUCount[ECUIDCount] = (ushort)(this.totalPIDECUCount[ECUIDCount] + this.m_PIDHeaderCount);
                        }

                        // One graph per counted extra column plus the first.
                        PIDCountLength = m_PIDHeaderCount + 1;

                        // Set the units count for the Non-Bitmapped Pids along with the Pid Names.
                        primaryUnitsValue = 2;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : BitMappedGraphDetails() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Check whether the PIDs 55 to 58 and 6 to 9 are supported by the bank sensors.
        /// </summary>
        /// <param name="PIDHeaderCount">PID Header count</param>
        /// <param name="PIDID">PID ID</param>
        /// <returns>True or False</returns>
        private bool CheckPID55to58And6to9(ref int PIDHeaderCount, byte PIDID)
        {
            // Applies only while the 0x1D table is in use: 0x06, 0x07, 0x55 and 0x56 need flag 4
            // or 5, and 0x08, 0x09, 0x57 and 0x58 need flag 6 or 7. A 0x1D first sample of 0x20
            // sets only flag 5, so 0x06 keeps its extra graphs and 0x08 does not. The flags start
            // false each conversion, so 0x1D must already have been sampled, in this or an earlier
            // ECU.
            bool isSupported = false;
            try
            {
                if (!this.isPID13Supported)
                {
                    switch (PIDID)
                    {
                        case 0x06:
                        case 0x07:
                        case 0x55:
                        case 0x56:
                            if (this.isPID13or1DBankSensor[4] || this.isPID13or1DBankSensor[5])
                            {
                                isSupported = true;
                            }

                            break;

                        case 0x08:
                        case 0x09:
                        case 0x57:
                        case 0x58:
                            if (this.isPID13or1DBankSensor[6] || this.isPID13or1DBankSensor[7])
                            {
                                isSupported = true;
                            }

                            break;

                        default:
                            isSupported = false;
                            break;
                    }
                }
                else
                {
                    isSupported = false;
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : CheckPID55to58And6to9() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }

            return isSupported;
        }

        /// <summary>
        /// Set the PID primary unit based on the PID ID.
        /// </summary>
        /// <param name="PIDID">PID ID</param>
        /// <param name="PIDName">PID Name</param>
        /// <param name="primaryUnit">Primary Unit</param>
        /// <param name="PIDDataNoOfBytes">PID Data length</param>
        /// <param name="PIDNameCount">PID Name Count</param>
        /// <param name="PIDGraphCount">PID Grpah Count</param>
        /// <param name="primaryUnitValues">Primary Unit Value</param>
        /// <param name="primaryUnitsTextLength">Primary Unit Textlength value</param>
        /// <param name="primaryUnits">Remaining Units</param>
        /// <param name="unitColumn">Column name</param>
        /// <param name="dataRows">DataRow</param>
        /// <param name="isDependentPID">Dependent PID</param>
        /// <param name="primaryUnitsValue">Primary unit value</param>
        private void SetPrimaryUnits(byte PIDID, ref string PIDName, string primaryUnit, ref string PIDDataNoOfBytes,
            int PIDNameCount, int PIDGraphCount, byte[] primaryUnitValues, ref ushort[] primaryUnitsTextLength, ref ushort[] primaryUnits,
            string unitColumn, DataRow[] dataRows, bool isDependentPID, ref int primaryUnitsValue)
        {
            try
            {
                // Word index 0 at which the packing overload starts filling primaryUnits.
                const int PIDCountLength = 0;

                switch (PIDID)
                {
                    // 0x01 and 0x1E: graph 0 gets the two-option text; other graphs keep the
                    // caller's six zero bytes, which pack into three zero words.
                    case 0x01:
                    case 0x1E:
                        PIDName = PIDName + PIDNameCount;
                        PIDDataNoOfBytes = PIDDataNoOfBytes + PIDNameCount;
                        if (PIDGraphCount == 0)
                        {
                            primaryUnitValues = CommonMethods.ConvertStringToByteArray("OFF,ON");
                        }

                        this.SetPrimaryUnits(primaryUnitValues, ref primaryUnitsTextLength, ref primaryUnits, PIDCountLength);
                        break;

                    case 0x03:
                    case 0x12:
                    case 125:
                    case 126:
                        PIDName = PIDName + PIDNameCount;
                        PIDDataNoOfBytes = PIDDataNoOfBytes + PIDNameCount;
                        // Each option list gets a word array sized to its unit-word count from
                        // BitMappedGraphDetails; if each character becomes one byte, the 0x03 text
                        // of 38 characters fills its 19 words exactly.
                        switch (PIDID)
                        {
                            case 125:
                            case 126:
                                primaryUnits = new ushort[10];
                                primaryUnitValues = CommonMethods.ConvertStringToByteArray("IN,OUT,CAA,DEF,RESV ");
                                break;

                            case 0x03:
                                primaryUnits = new ushort[19];
                                primaryUnitValues = CommonMethods.ConvertStringToByteArray("OL,CL,OL-Drive,OL-Fault,CL-Fault,RESV ");
                                break;

                            case 0x12:
                                primaryUnits = new ushort[11];
                                primaryUnitValues = CommonMethods.ConvertStringToByteArray("UPS,DNS,OFF,DIAG,RESV ");
                                break;
                        }

                        this.SetPrimaryUnits(primaryUnitValues, ref primaryUnitsTextLength, ref primaryUnits, PIDCountLength);
                        break;

                    // 101 (0x65): graphs 0 and 3 get a three-word two-option text, graphs 1 and 2
                    // five-word texts; primaryUnitsValue is changed per graph so
                    // PIDHeaderInformations writes the matching number of words.
                    case 101:
                        PIDName = PIDName + PIDNameCount;
                        PIDDataNoOfBytes = PIDDataNoOfBytes + PIDNameCount;
                        if (PIDGraphCount == 0)
                        {
                            primaryUnitsValue = 3;
                            primaryUnits = new ushort[primaryUnitsValue];
                            primaryUnitValues = CommonMethods.ConvertStringToByteArray("OFF,ON");
                        }
                        else if (PIDGraphCount == 3)
                        {
                            primaryUnitsValue = 3;
                            primaryUnits = new ushort[primaryUnitsValue];
                            primaryUnitValues = CommonMethods.ConvertStringToByteArray("OFF,ON");
                        }
                        else if (PIDGraphCount == 1)
                        {
                            primaryUnitsValue = 5;
                            primaryUnits = new ushort[primaryUnitsValue];
                            primaryUnitValues = CommonMethods.ConvertStringToByteArray("NEUT,DRIVE");
                        }
                        else if (PIDGraphCount == 2)
                        {
                            primaryUnitsValue = 5;
                            primaryUnits = new ushort[primaryUnitsValue];
                            primaryUnitValues = CommonMethods.ConvertStringToByteArray("NEUT,GEAR ");
                        }

                        this.SetPrimaryUnits(primaryUnitValues, ref primaryUnitsTextLength, ref primaryUnits, PIDCountLength);
                        break;

                    // Code lists for 0x1C, 0x5F and 0x51; primaryUnitsValue from
                    // BitMappedGraphDetails (98, 17, 47) decides how many of these words go into
                    // the header.
                    case 0x1C:
                    case 0x51:
                    case 0x5F:
                        PIDName = PIDName + PIDNameCount;
                        PIDDataNoOfBytes = PIDDataNoOfBytes + PIDNameCount;
                        string PIDValue = string.Empty;
                        switch (PIDID)
                        {
                            case 0x1C:
                                PIDValue = " ,OBDII,OBD,OBD and OBDII,OBDI,NO OBD,EOBD,EOBD and OBDII,EOBD and OBD, EOBD and OBD and OBDII,JOBD,"
                                    + "JOBD and OBDII,JOBD and EOBD,JOBD and EOBD and OBDII,EURO IV B1,EURO V B2,EURO C,EMD,RESV,J1939 ";
                                primaryUnits = new ushort[98];
                                break;

                            case 0x5F:
                                PIDValue = " ,EURO IV B1,EURO V B2,EURO C,RESV";
                                primaryUnits = new ushort[17];
                                break;

                            case 0x51:
                                PIDValue = " ,GAS,METH,ETH,DSL,LPG,CNG,PROP,ELEC,BI_GAS,BI_METH,BI_ETH,BI_LPG,BI_CNG,BI_PROP,BI_ELEC,RESV ";
                                primaryUnits = new ushort[52];
                                break;
                        }

                        primaryUnitValues = CommonMethods.ConvertStringToByteArray(PIDValue);
                        this.SetPrimaryUnits(primaryUnitValues, ref primaryUnitsTextLength, ref primaryUnits, PIDCountLength);
                        break;

                    // Units text comes from the row's unit column, numbered by graph unless the
                    // PID is dependent. It is packed two bytes per word and padded with zero words
                    // to at least six; a 3-byte text gives 2 words, padded to 6. The stored text
                    // length is the word count, 6 here, unlike the byte count plus 2 used by the
                    // packing overload.
                    default:
                        primaryUnit = unitColumn;
                        if (!isDependentPID)
                        {
                            PIDName = PIDName + PIDNameCount;
                            primaryUnit = primaryUnit + PIDNameCount;
                            PIDDataNoOfBytes = PIDDataNoOfBytes + PIDNameCount;
                        }

                        primaryUnitValues = CommonMethods.ConvertStringToByteArray(dataRows[0][primaryUnit].ToString());

                        primaryUnits = new ushort[(primaryUnitValues.Length + 1) / 2];

                        // Two bytes of the units text a word, the first in the low byte.
                        for (int i = 0; i < primaryUnitValues.Length; i++)
                        {
                            // Bytes b0, b1, b2 give the words b1 × 256 + b0 and b2, the first byte
                            // of each pair in the low half.
                            primaryUnits[i / 2] |= (ushort)(primaryUnitValues[i] << (8 * (i % 2)));
                        }

                        int totalLength = 6;
                        if (primaryUnits.Length < totalLength)
                        {
                            ushort[] remainBytes = new ushort[totalLength - primaryUnits.Length];

                            // Combine the Remaining Bytes with 0..
                            primaryUnits = CommonMethods.CombinePIDName(primaryUnits, remainBytes);
                        }

                        primaryUnitsTextLength[0] = Convert.ToByte(primaryUnits.Length.ToString());
                        break;
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : SetPrimaryUnits() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Check the Bit value and collect the samples from the PID Datas
        /// </summary>
        /// <param name="PIDID">PID ID</param>
        /// <param name="PIDNameCount">PID Name Count</param>
        /// <param name="count">count</param>
        /// <param name="updateCount">Update Count</param>
        /// <param name="PIDDatas">PID Datas</param>
        /// <param name="valueLength">Value Length</param>
        /// <param name="sampleCount">Sample Count</param>
        private void CheckPIDBitValue(byte PIDID, int PIDNameCount, ref uint count, ref int updateCount, ref byte[] PIDDatas, ref int valueLength, int sampleCount)
        {
            // Reads one byte just after count, moving count onto it, and turns it into a small
            // state number written as one 4-byte sample; the mapping depends on the PID and, for
            // some, on the graph number PIDNameCount.
            try
            {
                byte presentValue = 0;
                try
                {
                    presentValue = binaryDataBytes[++count];
                }
                catch (IndexOutOfRangeException ex)
                {
                    // As in SetPIDDataValue, running out of data is logged and ends the sample
                    // loop through valueLength, with nothing written for this sample.
                    this.errorMessage.AppendLine("Function name : CheckPIDBitValue() " + "PID ID : " + PIDID
                        + " Error Message : " + ex.Message.ToString() + "LCM Movie Data is less than Sample Count");
                    valueLength = sampleCount;
                    return;
                }

                byte triggeredValue = 0;
                byte initialPresntValue = 0;
                int presentByteIndex = 0;

                switch (PIDID)
                {
                    // 0x01: graph 1 is bit 7 as 0 or 1, graph 2 the low seven bits, so 0x85 gives
                    // 1 and 5; both graphs read the same byte because IncrementPIDDataCount does
                    // not move for 0x01.
                    case 0x01:
                        if (PIDNameCount == 1)
                        {
                            if (0x80 == (byte)(presentValue & 0x80))
                            {
                                triggeredValue = 1;
                            }
                        }
                        else if (PIDNameCount == 2)
                        {
                            triggeredValue = (byte)(presentValue & 0x7F);
                        }

                        break;

                    case 0x12:
                    case 125:
                    case 126:
                        // The lowest set bit among bits 0–3 gives 0–3 and none gives 4, the last
                        // of the five options; 0x06 gives 1 because bit 0 is clear and bit 1 set.
                        if (this.byteValue[0] == (byte)(presentValue & this.byteValue[0]))
                        {
                            triggeredValue = 0;
                        }
                        else if (this.byteValue[1] == (byte)(presentValue & this.byteValue[1]))
                        {
                            triggeredValue = 1;
                        }
                        else if (this.byteValue[2] == (byte)(presentValue & this.byteValue[2]))
                        {
                            triggeredValue = 2;
                        }
                        else if (this.byteValue[3] == (byte)(presentValue & this.byteValue[3]))
                        {
                            triggeredValue = 3;
                        }
                        else
                        {
                            triggeredValue = 4;
                        }

                        break;

                    case 0x5F:
                        // 0x0F gives 2, while 0x0D and 0x20 fall in the first range and give 4.
                        if ((presentValue >= 0 && presentValue <= 0xd) || (presentValue >= 0x11 && presentValue <= 0xff))
                        {
                            triggeredValue = 4;
                        }
                        else
                        {
                            // 0x0E-0x10 are the options after the blank one: EURO IV B1, EURO V B2, EURO C.
                            triggeredValue = (byte)(presentValue - 0xd);
                        }

                        break;

                    case 0x51:
                        // Codes 0 to 15 pass through and anything higher becomes 16; 0x25 gives
                        // 16.
                        if (presentValue >= 0x10)
                        {
                            triggeredValue = 0x10;
                        }
                        else
                        {
                            triggeredValue = presentValue;
                        }

                        break;

                    case 0x1C:
                        // 0x12–0xFA collapse to 0x12 and 0xFB–0xFF to 0x13; lower codes pass
                        // through unchanged.
                        if (presentValue >= 0x12 && presentValue <= 0xFA)
                        {
                            triggeredValue = 0x12;
                        }
                        else if (presentValue >= 0xFB && presentValue <= 0xFF)
                        {
                            triggeredValue = 0x13;
                        }
                        else
                        {
                            triggeredValue = presentValue;
                        }

                        break;

                    case 0x1E:
                        // Only graph 1 carries bit 0; other graphs of 0x1E write 0.
                        if (PIDNameCount == 1)
                        {
                            if (0x1 == (byte)(presentValue & 0x1))
                            {
                                triggeredValue = 1;
                            }
                        }

                        break;

                    case 0x03:
                        // Like 0x12 but over bits 0–4, with 5 when none is set, matching its six
                        // options.
                        if (this.byteValue[0] == (byte)(presentValue & this.byteValue[0]))
                        {
                            triggeredValue = 0;
                        }
                        else if (this.byteValue[1] == (byte)(presentValue & this.byteValue[1]))
                        {
                            triggeredValue = 1;
                        }
                        else if (this.byteValue[2] == (byte)(presentValue & this.byteValue[2]))
                        {
                            triggeredValue = 2;
                        }
                        else if (this.byteValue[3] == (byte)(presentValue & this.byteValue[3]))
                        {
                            triggeredValue = 3;
                        }
                        else if (this.byteValue[4] == (byte)(presentValue & this.byteValue[4]))
                        {
                            triggeredValue = 4;
                        }
                        else
                        {
                            triggeredValue = 5;
                        }

                        break;

                    case 101:
                        // 101 (0x65): the byte just read is skipped and the following one is
                        // tested without moving count, bit n − 1 for graph n; a following byte of
                        // 0x05 gives 1 for graphs 1 and 3 and 0 for graphs 2 and 4.
                        if (PIDNameCount == 1)
                        {
                            presentByteIndex = (int)count + 1;
                            initialPresntValue = binaryDataBytes[presentByteIndex];
                            if (0x1 == (byte)(initialPresntValue & 0x1))
                            {
                                triggeredValue = 1;
                            }
                        }
                        else if (PIDNameCount == 2)
                        {
                            presentByteIndex = (int)count + 1;
                            initialPresntValue = binaryDataBytes[presentByteIndex];
                            if (0x2 == (byte)(initialPresntValue & 0x2))
                            {
                                triggeredValue = 1;
                            }
                        }
                        else if (PIDNameCount == 3)
                        {
                            presentByteIndex = (int)count + 1;
                            initialPresntValue = binaryDataBytes[presentByteIndex];
                            if (0x4 == (byte)(initialPresntValue & 0x4))
                            {
                                triggeredValue = 1;
                            }
                        }
                        else if (PIDNameCount == 4)
                        {
                            presentByteIndex = (int)count + 1;
                            initialPresntValue = binaryDataBytes[presentByteIndex];
                            if (0x8 == (byte)(initialPresntValue & 0x8))
                            {
                                triggeredValue = 1;
                            }
                        }

                        break;

                    case 0x13:
                    case 0x1D:
                        // Each of the 8 bits sets or clears the matching bank-sensor flag; the
                        // second switch writes nothing for these two IDs.
                        for (int i = 0; i < byteValue.Length; i++)
                        {
                            if (this.byteValue[i] == (byte)(presentValue & this.byteValue[i]))
                            {
                                this.isPID13or1DBankSensor[i] = true;
                            }
                            else
                            {
                                this.isPID13or1DBankSensor[i] = false;
                            }
                        }

                        break;
                }

                switch (PIDID)
                {
                    case 0x13:
                    case 0x1D:
                        break;

                    default:
                        this.SetPIDDatas(triggeredValue, ref updateCount, ref PIDDatas, false);
                        break;
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : CheckPIDBitValue() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Set the Primary Unit length.
        /// </summary>
        /// <param name="primaryUnitValues">Primary unit value</param>
        /// <param name="primaryUnitsTextLength">Primary unit text length</param>
        /// <param name="primaryUnits">Primary unit based on the PID</param>
        /// <param name="primaryUnitsCount">Primary unit count</param>
        private void SetPrimaryUnits(byte[] primaryUnitValues, ref ushort[] primaryUnitsTextLength, ref ushort[] primaryUnits, int primaryUnitsCount)
        {
            // Packs the text two bytes per word starting at word primaryUnitsCount and stores the
            // byte count plus 2 as text length; a 6-byte text gives 3 words and length 8. The text
            // needs an even length and must fit the word array, or the index throws.
            try
            {
                if (scannerMovieHeaderFormatStructure.ByteOrdering == 0)
                {
                    // 2 is add for the Byte Count.
                    primaryUnitsTextLength[0] = Convert.ToByte(primaryUnitValues.Length + 2);

                    for (int i = 0; i < primaryUnitValues.Length; i = i + 2)
                    {
                        // Ordering 0: the first byte of each pair goes in the low half of the
                        // word, the second in the high half.
                        ushort secondByte = primaryUnitValues[i + 1], firstByte = primaryUnitValues[i - 0];

                        secondByte = (ushort)(secondByte << 8);
                        secondByte = (ushort)(secondByte | firstByte);

                        primaryUnits[primaryUnitsCount] = secondByte;
                        primaryUnitsCount++;
                    }
                }
                else
                {
                    // 2 is add for the Byte Count.
                    primaryUnitsTextLength[0] = Convert.ToByte(primaryUnitValues.Length + 2);
                    primaryUnitsTextLength[0] = CommonMethods.ConvertTOLittleEndian(primaryUnitsTextLength[0]);

                    // The other ordering stores the length through ConvertTOLittleEndian and puts
                    // the first byte of each pair in the high half.
                    for (int i = 0; i < primaryUnitValues.Length; i++)
                    {
                        ushort firstByte = primaryUnitValues[i], secondByte = primaryUnitValues[++i];

                        firstByte = (ushort)(firstByte << 8);
                        firstByte = (ushort)(firstByte | secondByte);

                        primaryUnits[primaryUnitsCount] = firstByte;
                        primaryUnitsCount++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : SetPrimaryUnits() " + "Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Set the PID Datas
        /// </summary>
        /// <param name="value">Value </param>
        /// <param name="updateCount">Update Count</param>
        /// <param name="PIDDatas">PID Datas</param>
        /// <param name="isHeader">is Header</param>
        private void SetPIDDatas(byte value, ref int updateCount, ref byte[] PIDDatas, bool isHeader)
        {
            try
            {
                // The header case writes the 8 block-header bytes. Otherwise value becomes a
                // 4-byte sample at updateCount + 1 to + 4, in the low byte first under ordering 0
                // (5 gives 05 00 00 00) and last under the other.
                if (isHeader)
                {
                    this.SetPIDHeaderDatas(ref updateCount, ref PIDDatas);
                }
                else
                {
                    if (scannerMovieHeaderFormatStructure.ByteOrdering == 0)
                    {
                        PIDDatas[++updateCount] = value;
                        PIDDatas[++updateCount] = 0;
                        PIDDatas[++updateCount] = 0;
                        PIDDatas[++updateCount] = 0;
                    }
                    else
                    {
                        PIDDatas[++updateCount] = 0;
                        PIDDatas[++updateCount] = 0;
                        PIDDatas[++updateCount] = 0;
                        PIDDatas[++updateCount] = value;
                    }
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : SetPIDDatas() " + "Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Set the Header Datas
        /// </summary>
        /// <param name="updateCount">Updte Count</param>
        /// <param name="PIDDatas">PID Datas</param>
        private void SetPIDHeaderDatas(ref int updateCount, ref byte[] PIDDatas)
        {
            // Writes DataLength then SampleCount, 4 bytes each, starting at updateCount itself
            // rather than updateCount + 1, and leaves updateCount on the last byte written. From 0
            // with 3 samples, ordering 0 gives 14 00 00 00 03 00 00 00 and updateCount 7.
            try
            {
                byte[] aByteDataLength = new byte[4];
                int dataLength = Convert.ToInt32(scannnerPIDDataFormatStructure.DataLength);

                byte[] aByteValueLength = new byte[4];
                int valueLength = Convert.ToInt32(scannnerPIDDataFormatStructure.SampleCount);

                // Convert Int32 to Byte array without Bit Converter..
                for (int i = 0; i < 4; i++)
                {
                    // Each pass takes the low byte and shifts right by 8, so both arrays end up
                    // least significant byte first.
                    aByteDataLength[i] = Convert.ToByte(dataLength & 0xFF);
                    dataLength = dataLength >> 8;

                    aByteValueLength[i] = Convert.ToByte(valueLength & 0xFF);
                    valueLength = valueLength >> 8;
                }

                if (scannerMovieHeaderFormatStructure.ByteOrdering == 0)
                {
                    PIDDatas[updateCount] = aByteDataLength[0];

                    PIDDatas[++updateCount] = aByteDataLength[1];
                    PIDDatas[++updateCount] = aByteDataLength[2];
                    PIDDatas[++updateCount] = aByteDataLength[3];

                    PIDDatas[++updateCount] = aByteValueLength[0];
                    PIDDatas[++updateCount] = aByteValueLength[1];
                    PIDDatas[++updateCount] = aByteValueLength[2];
                    PIDDatas[++updateCount] = aByteValueLength[3];
                }
                else
                {
                    PIDDatas[updateCount] = aByteDataLength[3];

                    PIDDatas[++updateCount] = aByteDataLength[2];
                    PIDDatas[++updateCount] = aByteDataLength[1];
                    PIDDatas[++updateCount] = aByteDataLength[0];

                    PIDDatas[++updateCount] = aByteValueLength[3];
                    PIDDatas[++updateCount] = aByteValueLength[2];
                    PIDDatas[++updateCount] = aByteValueLength[1];
                    PIDDatas[++updateCount] = aByteValueLength[0];
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : SetPIDHeaderDatas() " + "Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Check the starting index of the PID datas.
        /// </summary>
        /// <param name="PIDGraphCount">PID Count</param>
        /// <param name="PIDID">ID.</param>
        private void IncrementPIDDataCount(int PIDGraphCount, byte PIDID)
        {
            // Moves the graph cursor by the width of the graph just handled, between graphs of one
            // PID; after the last graph the caller jumps to the next PID instead. Widths: 2 bytes
            // for the listed 16-bit IDs, 4 for 0x7F, 0x81 and 0x82, 0 for 0x01 and 0x65, whose
            // graphs share one byte, and 1 for the rest.
            try
            {
                switch (PIDID)
                {
                    case 0x14:
                    case 0x15:
                    case 0x16:
                    case 0x17:
                    case 0x18:
                    case 0x19:
                    case 0x1A:
                    case 0x1B:
                    case 0x67:
                    case 0x68:
                    case 0x69:
                    case 0x6A:
                    case 0x6B:
                    case 0x6C:
                    case 0x6F:
                    case 0x71:
                    case 0x72:
                    case 0x77:
                        this.m_graphDataPosition++;
                        break;
                    case 0x75:
                    case 0x76:
                        // 0x75 and 0x76: graphs 0 and 1 are 1 byte wide, later graphs 2 bytes.
                        if (PIDGraphCount == 0 || PIDGraphCount == 1)
                        {
                            this.m_graphDataPosition++;
                        }
                        else
                        {
                            this.m_graphDataPosition += 2;
                        }

                        break;

                    case 0x6D:
                        // 0x6D: graph 2 is 1 byte wide, the others 2 bytes.
                        if (PIDGraphCount == 2)
                        {
                            this.m_graphDataPosition++;
                        }
                        else
                        {
                            this.m_graphDataPosition += 2;
                        }

                        break;

                    case 0x24:
                    case 0x25:
                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x29:
                    case 0x2A:
                    case 0x2B:
                    case 0x34:
                    case 0x35:
                    case 0x36:
                    case 0x37:
                    case 0x38:
                    case 0x39:
                    case 0x3A:
                    case 0x3B:
                    case 0x66:
                    case 0x6E:
                    case 0x70:
                    case 0x73:
                    case 0x74:
                    case 0x78:
                    case 0x79:
                    case 0x7A:
                    case 0x7B:
                    case 0x7C:
                    case 0x83:
                        this.m_graphDataPosition += 2;
                        break;

                    case 0x7F:
                    case 0x81:
                    case 0x82:
                        this.m_graphDataPosition += 4;
                        break;

                    case 0x01:
                    case 0x65:
                        break;

                    case 0x1C:
                    case 0x1F:
                    case 0x4F:
                    case 0x50:
                    case 0x7D:
                    case 0x1D:
                    case 0x1E:
                        this.m_graphDataPosition += 1;
                        break;

                    default:
                        this.m_graphDataPosition += 1;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : IncrementPIDDataCount() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Check All Graps need to Draw or not
        /// </summary>
        /// <param name="PIDID">PID ID</param>
        /// <param name="indexPIDHeader">PIDHeader Index</param>
        private void CheckTotalGraphstoDraw(byte PIDID, ref int indexPIDHeader)
        {
            // Gives back one header index, in both PIDHeaderIndex and m_PIDHeaderIndex, per
            // unsupported graph of a multi-graph PID, so the next PID reuses those slots. 0x6D
            // with mask 0x05 used three indexes; graph 1 is unsupported, so the net gain is two.
            // This table must match SetPIDGraphCount's.
            try
            {
                int PIDGraphsCount = 0;

                switch (PIDID)
                {
                    case 0x66:
                    case 0x67:
                    case 0x6E:
                    case 0x6F:
                    case 0x73:
                    case 0x74:
                    case 0x83:
                        PIDGraphsCount = 2;
                        break;

                    case 0x6D:
                    case 0x7A:
                    case 0x7B:
                    case 0x7F:
                        PIDGraphsCount = 3;
                        break;

                    case 0x65:
                    case 0x6A:
                    case 0x6B:
                    case 0x6C:
                    case 0x70:
                    case 0x71:
                    case 0x72:
                    case 0x75:
                    case 0x76:
                    case 0x77:
                    case 0x78:
                    case 0x79:
                    case 0x7C:
                        PIDGraphsCount = 4;
                        break;

                    case 0x81:
                    case 0x82:
                        PIDGraphsCount = 5;
                        break;

                    case 0x68:
                    case 0x69:
                        PIDGraphsCount = 6;
                        break;
                }

                // Reads the flags SetPIDGraphCount left for this PID.
                for (int i = 0; i < PIDGraphsCount; i++)
                {
                    if (!this.isPIDGraphSupported[i])
                    {
                        indexPIDHeader = indexPIDHeader - 1;
                        this.m_PIDHeaderIndex--;
                    }
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : CheckTotalGraphstoDraw() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Set the PID Graph count
        /// </summary>
        /// <param name="PIDID">PID id</param>
        private void SetPIDGraphCount(byte PIDID)
        {
            // Looks up how many graphs a multi-graph PID has (0 for other IDs), reads their
            // support mask and adds that many header slots. It runs before the PID's first graph,
            // so for most of these IDs it also moves the graph cursor past the mask byte.
            try
            {
                int PIDGraphsCount = 0;

                switch (PIDID)
                {
                    case 0x66:
                    case 0x67:
                    case 0x6E:
                    case 0x6F:
                    case 0x73:
                    case 0x74:
                    case 0x83:
                        PIDGraphsCount = 2;
                        break;

                    case 0x6D:
                    case 0x7A:
                    case 0x7B:
                    case 0x7F:
                        PIDGraphsCount = 3;
                        break;

                    case 0x65:
                    case 0x6A:
                    case 0x6B:
                    case 0x6C:
                    case 0x70:
                    case 0x71:
                    case 0x72:
                    case 0x75:
                    case 0x76:
                    case 0x77:
                    case 0x78:
                    case 0x79:
                    case 0x7C:
                        PIDGraphsCount = 4;
                        break;

                    case 0x81:
                    case 0x82:
                        PIDGraphsCount = 5;
                        break;

                    case 0x68:
                    case 0x69:
                        PIDGraphsCount = 6;
                        break;
                }

                // Zero-length for other PIDs; CheckDependedntGraphs indexes it only for the
                // multi-graph IDs.
                this.isPIDGraphSupported = new bool[PIDGraphsCount];
                this.CheckPIDGraphCount(this.isPIDGraphSupported, this.m_graphDataPosition, PIDID);
                this.PIDHeaderArrayResize(PIDGraphsCount);
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : SetPIDGraphCount() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Check the Dependent Graphs.
        /// </summary>
        /// <param name="PIDGraphCount">PID Count</param>
        /// <param name="PIDID">PID ID</param>
        /// <returns>TRue or False</returns>
        private bool CheckDependedntGraphs(int PIDGraphCount, byte PIDID)
        {
            // True unless the PID is one of the multi-graph IDs and the support bit of graph
            // PIDGraphCount is clear.
            bool dependedntGraph = true;
            try
            {
                switch (PIDID)
                {
                    case 0x65:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                    case 0x69:
                    case 0x6A:
                    case 0x6B:
                    case 0x6C:
                    case 0x6D:
                    case 0x6E:
                    case 0x6F:
                    case 0x70:
                    case 0x71:
                    case 0x72:
                    case 0x73:
                    case 0x74:
                    case 0x75:
                    case 0x76:
                    case 0x77:
                    case 0x78:
                    case 0x79:
                    case 0x7A:
                    case 0x7B:
                    case 0x7C:
                    case 0x7F:
                    case 0x81:
                    case 0x82:
                    case 0x83:
                        if (!this.isPIDGraphSupported[PIDGraphCount])
                        {
                            dependedntGraph = false;
                        }

                        break;
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : CheckDependedntGraphs() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }

            return dependedntGraph;
        }

        /// <summary>
        /// check the PID Graph count based on the PIDID
        /// </summary>
        /// <param name="isPIDGraphSupported">PID graph supported</param>
        /// <param name="count">Count value</param>
        /// <param name="PIDID">PID ID</param>
        private void CheckPIDGraphCount(bool[] isPIDGraphSupported, uint count, byte PIDID)
        {
            // Reads the support mask just after cursor count and sets flag n from bit n for each
            // graph; 0x6D with mask 0x05 gives true, false, true. count is a copy, so the field is
            // moved separately below.
            try
            {
                byte PIDValue = binaryDataBytes[++count];

                // ByteValue contains the powers of 2,(1,2,4,...128)
                int minHeaderCount = 0;

                // All these IDs except 0x65 then move the graph cursor past the mask byte, so
                // their first graph starts on the next byte; for 0x65 the cursor stays, and
                // CheckPIDBitValue reaches its data by reading one byte further.
                switch (PIDID)
                {
                    case 0x66:
                    case 0x67:
                    case 0x6E:
                    case 0x6F:
                    case 0x73:
                    case 0x74:
                    case 0x83:
                        minHeaderCount = 2;
                        this.m_graphDataPosition++;
                        break;

                    case 0x6D:
                    case 0x7A:
                    case 0x7B:
                    case 0x7F:
                        minHeaderCount = 3;
                        this.m_graphDataPosition++;
                        break;

                    case 0x6A:
                    case 0x6B:
                    case 0x6C:
                    case 0x70:
                    case 0x71:
                    case 0x72:
                    case 0x75:
                    case 0x76:
                    case 0x77:
                    case 0x78:
                    case 0x79:
                    case 0x7C:
                        minHeaderCount = 4;
                        this.m_graphDataPosition++;
                        break;

                    case 0x65:
                        minHeaderCount = 4;
                        break;

                    case 0x81:
                    case 0x82:
                        minHeaderCount = 5;
                        this.m_graphDataPosition++;
                        break;

                    case 0x68:
                    case 0x69:
                        minHeaderCount = 6;
                        this.m_graphDataPosition++;
                        break;
                }

                for (int PIDGraphsCount = 0; PIDGraphsCount < minHeaderCount; PIDGraphsCount++)
                {
                    // Convert the byte to Bit. User wil get 8 bit.
                    // For First graph, it will behave like 0 and continue..
                    if (this.byteValue[PIDGraphsCount] == (byte)(PIDValue & this.byteValue[PIDGraphsCount]))
                    {
                        isPIDGraphSupported[PIDGraphsCount] = true;
                    }
                    else
                    {
                        isPIDGraphSupported[PIDGraphsCount] = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                this.errorMessage.AppendLine("Function name : CheckPIDGraphCount() " + "PID ID : " + PIDID
                    + " Error Message : " + ex.Message.ToString());
                throw;
            }
        }

        #endregion

        #endregion

    }
}
