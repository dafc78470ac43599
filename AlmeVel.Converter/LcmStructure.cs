using System.Runtime.InteropServices;

namespace AlmeVel.Converter
{
    /// <summary>
    /// The record layouts that LcmFileConverter reads from an .LCM file and writes into the SCM
    /// image. Fields rather than properties, since the converter resizes the arrays by ref.
    /// </summary>
    public class LcmStructure
    {
        /// <summary>
        /// The 16-byte header at the start of an .LCM file, read as it lies in the file. The PID
        /// lists and data offsets of NumberOfECUs ECUs follow it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class ReadLcmMovieFormat
        {
            public ushort DateOfFileCreation;
            public ushort TimeOfFileCreation;
            public byte FileVersion;
            public byte Endianness;
            public byte Platform;
            public byte ProtocolSelected;
            public byte CompressionType;
            public ushort TriggerPosition;
            public uint SampleCount;
            public byte NumberOfECUs;
        }

        /// <summary>
        /// The .LCM header with each ECU's ID and the file offsets of its PID list and its data.
        /// </summary>
        public class LcmMovieFormat : ReadLcmMovieFormat
        {
            public byte[] ECUID;
            public uint[] PIDListOffsetECU;
            public uint[] PIDDataOffsetECU;
        }

        /// <summary>
        /// The header of a version 5 SCM file ("MDLS" stamp), 3284 bytes, laid out as the SCM loader
        /// reads it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ScannerMovieHeaderFormat
        {
            public uint FileStamp;
            public uint YearIndex;
            public uint MakeIndex;
            public uint TestArea;
            public uint TestResult;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3000)]
            public byte[] Annotation;
            public byte FileVersion;
            public byte ByteOrdering;
            public byte Platform;
            public byte CompressionType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 240)]
            public byte[] VehicleDescription;
            public ushort TriggeredPID;
            public ushort PIDCount;
            public uint BufferPosition;
            public uint TriggerPosition;
            public uint TopPIDIndex;
            public ushort ViewType;
            public byte Magnification;
            public byte UnitsConfiguration;
        }

        /// <summary>
        /// Each SCM PID header's parts, one array per PID header.
        /// </summary>
        public struct ScannerPIDHeaderFormat
        {
            public ushort[][] HeaderLength;
            public byte[][] Name;
            public ushort[][] ConversionType;
            public ushort[][] PrimaryUnitsTextLength;
            public ushort[][] PrimaryUnits;
            public ushort[][] AlternateUnitsTextLength;
            public ushort[][] AlternateUnits;
            public byte[][] PrimaryDecimals;
            public byte[][] AlternateDecimals;
            public ushort[][] EquationTextLength;
            public ushort[][] Equation;
            public byte[][] BaseEquationTokens;
            public byte[][] UnitsStringCount;
            public ushort[][] UnitsStringnTextLength;
            public ushort[][] UnitsStringn;
            public byte[][] GenericData;
        }

        /// <summary>
        /// The head of each PID's SCM data block, followed by SampleCount four-byte values.
        /// </summary>
        public struct ScannnerPIDDataFormat
        {
            public uint DataLength;
            public uint SampleCount;
        }

        /// <summary>
        /// Each PID header's byte count in an .LCM sample and its scaling expression in X.
        /// </summary>
        public struct PIDBytes
        {
            public ushort[][] PIDDataNoOfBytes;
            public string[] ScalingData;
        }
    }
}
