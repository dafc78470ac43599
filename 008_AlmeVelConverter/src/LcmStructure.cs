namespace AlmeVel.Converter
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The records LcmFileConverter reads from an .LCM file and writes as an SCM image. Written
    /// so far only from how the converter uses them, so that the program compiles: the byte
    /// layouts are not yet checked against .LCM files and ScmDataLoader's header reader.
    /// </summary>
    public class LcmStructure
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ReadLcmMovieFormat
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

        public struct LcmMovieFormat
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
            public byte[] ECUID;
            public uint[] PIDListOffsetECU;
            public uint[] PIDDataOffsetECU;
        }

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
            public ushort ViewType;
            public ushort PIDCount;
            public uint BufferPosition;
            public uint TriggerPosition;
            public uint Magnification;
            public ushort TriggeredPID;
            public byte TopPIDIndex;
            public byte UnitsConfiguration;
        }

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

        public struct ScannnerPIDDataFormat
        {
            public uint DataLength;
            public uint SampleCount;
        }

        public struct PIDBytes
        {
            public ushort[][] PIDDataNoOfBytes;
            public string[] ScalingData;
        }
    }
}
