/*
 * Mirrors a fixed binary header of five 4-byte fields in declared order, kept by sequential layout
 * for marshaling: a format stamp followed by four integer indexes.
 */
using System.Runtime.InteropServices;


//***************************************************************
// Structure:    MODISDATEFILEHEADER
//
//***************************************************************
namespace TALTANOR.Common
{
    [StructLayout(LayoutKind.Sequential)]
    public struct MODISDATEFILEHEADER
    {
        public uint dwStamp;		// 4		// Stamp for identifying the format (MODISCNFG_ID)
        public int yearIdx;				// 4
        public int makerIdx;				// 4
        public int testAreaIdx;				// 4   
        public int testResultIdx;				// 4
    };
}
