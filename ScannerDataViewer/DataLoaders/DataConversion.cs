namespace DortaTro.ScannerDataViewer.DataLoaders
{
    using System;
    using System.Text;
    using System.Runtime.InteropServices;
    using DortaTro.Scanner.DataDisplay;

    /// <summary>
    /// Scanner unit codes. The negative values are sentinels for no unit and for an unavailable
    /// unit. Values 0 to 6 are numbered in order, and 7 is set explicitly.
    /// </summary>
    enum UnitType   // Scanner Units
    {
        NotAvailable = -2,
        None = -1,
        DegreesCentigrade = 0,
        DegreesFarenheit,
        SpeedKilometres,
        SpeedMiles,
        PressureKiloPascals,
        PressureInchesOfMercury,
        PressurePoundsPerSquareInch,
        String = 7
    }

    internal static class DataConversion
    {
        /// <summary>
        /// ANSI, stdcall entry points in a native conversion library. Argument order and types must
        /// match the native exports exactly, or the call corrupts the stack or the data.
        /// </summary>
        [DllImport("VCSConversions.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
        public static extern void ConvertValueByParams(int value,
                                                       StringBuilder valueStr, int valueStrLen, StringBuilder unitsStr,
                                                       int unitStrLen, ref ConversionData convInput, StringBuilder szNotUsed,
                                                       bool bMovie, byte byScannerUnitsConfig);

        /// <summary>
        /// This call has no CallingConvention, so it uses the platform default, which is Winapi.
        /// The pointers must stay pinned for the whole call.
        /// </summary>
        [DllImport("VCSConversions.dll", CharSet = CharSet.Ansi)]
        public static extern unsafe int tok_Evaluate(byte* tokens,
                                                       int count,
                                                       int* data,
                                                       void* pSP,
                                                       long* pHybridInfo);

        [DllImport("VCSConversions.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
        public static extern void SetScannerUnitsConfiguration(byte unitsConfiguration);
    }

    /// <summary>
    /// Field order and marshalling attributes set the native layout, so they must not be reordered.
    /// Fixed-size arrays must hold exactly SizeConst elements when marshalled.
    /// </summary>
    public struct ConversionData
    {
        public short ConversionType;
        [MarshalAs(UnmanagedType.LPStr)]
        public string PrimaryUnits;
        [MarshalAs(UnmanagedType.LPStr)]
        public string AlternateUnits;
        public byte PrimaryDecimals;
        public byte AlternateDecimals;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Equation;

        // Unit (PID, Live Graph, Freeze Data, etc.) specific information
        //
        // Used to paint the units on the PIDs data items and to identify
        // the correct unit conversion method and equations if necessary
        // Each item is an ANSI string pointer (Marshal.StringToHGlobalAnsi): Mono cannot marshal
        // an inline array of strings.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200, ArraySubType = UnmanagedType.SysInt)]
        public IntPtr[] UnitsArray;

        // Number of valid items in UnitsArray
        public byte UnitsArrayItems;

        // Byte array that contains data defined by the unit id to be
        // sent to the shared conversion DLL
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.I1)]
        public byte[] GenericData;

        /// <summary>
        /// BaseTokens is marshalled inline at 1000 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000, ArraySubType = UnmanagedType.I1)]
        public byte[] BaseTokens;

        /// <summary>
        /// Eight chars are marshalled inline. With CharSet not set on the struct, each char is
        /// marshalled as an ANSI byte.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.I1)]
        /* Additional destination conversion unit string added in the end */
        public char[] MoviePidUnitString;

    }
}
