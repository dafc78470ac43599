/*
 * Reads a device serial from the "system.bin" file at the root of a drive and formats it.
 * GetSysbinDeviceSerialNumberByteArray checks the file's checksum and extracts the serial bytes.
 * GetDeviceSerialNumberString turns those bytes into hex, and GetDeviceSerialNumberDisplayString
 * adds dashes to that hex.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace TALTANOR.DeviceManagement
{
    public static class SPIFInterface
    {
        public static bool GetDeviceSerialNumberDisplayString(StringBuilder drv, StringBuilder docNo, bool bSwapBytes)
        {
            bool bSuccess = GetDeviceSerialNumberString(drv, docNo, bSwapBytes);
            
            // The loop bound is re-read after each insert, so 24 hex digits get dashes at 4, 9,
            // 14, 19 and 24, giving six groups of four in 29 characters. Existing content in docNo
            // is grouped too, because the serial is appended.
            for (int idx = 4; idx < docNo.Length; idx += 5)
            {
                docNo.Insert(idx, "-");
            }

            return bSuccess;
        }

        /// <summary>
        /// The hex is appended to docNo without clearing it. On failure docNo is left unchanged and
        /// false is returned.
        /// </summary>
        public static bool GetDeviceSerialNumberString(StringBuilder drv, StringBuilder docNo, bool bSwapBytes)
        {
            byte[] sysbinData;

            sysbinData = GetSysbinDeviceSerialNumberByteArray(drv.ToString(), bSwapBytes);

            if (sysbinData == null || sysbinData.Length <= 0)
            {
                return false;
            }

            foreach (byte val in sysbinData)
            {
                docNo.Append(val.ToString("X2"));
            }

            return true;
        }


        /// <summary>
        /// Open system.bin and verify format
        /// </summary>
        /// <param name="drv">The drive to look for the file on</param>
        /// <param name="bSwapBytes">True if the checksum bytes are stored in reversed order</param>
        /// <returns>Byte array for device serial if successfull, null otherwise.</returns>
        public static byte[] GetSysbinDeviceSerialNumberByteArray(string drv, bool bSwapBytes)
        {
            string filename = System.IO.Path.Combine(drv, "system.bin");

            byte[] serialBuffer = new byte[12];

            // Don't opt to use a using statement
            BinaryReader br = null;
            byte[] buffer = null;
            try
            {
                FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                br = new BinaryReader(fs);
                // Any open or read exception is swallowed, leaving buffer null. A file shorter
                // than 100 bytes yields a short array; both cases return null below.
                buffer = br.ReadBytes(100);
            }
            catch
            {
            }
            finally
            {
                if (br != null)
                {
                    br.Close();
                }
            }

            if (buffer == null || buffer.Length != 100)
            {
                return null;
            }

            short lChkSum = 0;
            // The sum of bytes 0 to 97 is at most 98 × 255 = 24990, which fits in a short without
            // overflow.
            for (int nIndex = 0; nIndex < 98; nIndex++)
            {
                lChkSum += (short)buffer[nIndex];
            }

            // compare the checksum, optionally with its bytes reversed
            byte[] bChkSum = BitConverter.GetBytes(lChkSum);
            // On a little-endian machine bChkSum[0] is the low byte. A sum of 300 (0x012C) expects
            // bytes 98 and 99 to be 0x2C and 0x01 unswapped, or 0x01 and 0x2C when bSwapBytes is
            // true.
            if (bSwapBytes)
            {
                if (buffer[98] != bChkSum[1] || buffer[99] != bChkSum[0])
                {
                    return null;
                }
            }
            else
            {
                if (buffer[98] != bChkSum[0] || buffer[99] != bChkSum[1])
                {
                    return null;
                }
            }

            // The serial is the 12 bytes at offsets 6 to 17, copied only after the checksum
            // matches.
            for (int idx = 0; idx < 12; idx++)
            {
                serialBuffer[idx] = buffer[6 + idx];
            }

            return serialBuffer;

        }


    }
}
