using System.Runtime.InteropServices;


//***************************************************************
// Structure:    MODISCNFGFILEHEADER header of modis config file -- this is obsolete and being replaced - place holder for reference
//
//***************************************************************
namespace TALTANOR.Common
{
    /// <summary>
    /// Sequential layout keeps field order for binary reads: 5 fields of 4 bytes each give 20
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MODISCNFGFILEHEADER
    {
        uint dwStamp;			// 4		// Stamp for identifying the format (MODISCNFG_ID)
        int dummy1;				// 4
        int dummy2;				// 4
        int dummy3;				// 4
        int dummy4;				// 4
    };
}
