/*
 * Static helpers that move data between managed structures and raw bytes, join byte and UInt16
 * arrays, read the tail of a file, and put multi-byte integers together or swap their bytes. Pack
 * and Unpack go in opposite directions through a block of unmanaged memory whose size is
 * Marshal.SizeOf of the type. Each Combine method returns a new array that holds the first input's
 * bytes and then the second input's bytes. No method keeps state, so they can be called in any
 * order.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace AlmeVel.Converter
{
    public class CommonMethods
    {
        #region COMEN METHODS USED
        /// <summary>
        /// Copies exactly Marshal.SizeOf(type) bytes from the start of stream into unmanaged memory
        /// and builds a boxed instance of type from them. stream must hold at least that many bytes
        /// or Marshal.Copy throws, and any bytes past that size are ignored.
        /// </summary>
        public static object Pack(byte[] stream, Type type)
        {
            object packetObject = null;
            try
            {


                int size = Marshal.SizeOf(type);
                // The finally below frees this buffer even when the copy or the conversion throws.
                IntPtr ptr = Marshal.AllocHGlobal(size);
                try
                {
                    Marshal.Copy(stream, 0, ptr, size);
                    packetObject = Marshal.PtrToStructure(ptr, type);
                }
                finally
                {
                    // release
                    Marshal.FreeHGlobal(ptr);
                }
                return packetObject;
            }
            catch (System.Exception err)
            {
                throw err;
            }

        }

        /// <summary>
        /// Works the other way from Pack: it marshals value into a buffer of its marshalled size
        /// and copies that many bytes out. The result therefore has the same length that Pack reads
        /// for the same type.
        /// </summary>
        public static byte[] Unpack(object value)
        {

            try
            {
                int size = Marshal.SizeOf(value.GetType());
                IntPtr buffer = Marshal.AllocHGlobal(size);
                Marshal.StructureToPtr(value, buffer, false);
                byte[] bytes = new byte[size];
                Marshal.Copy(buffer, bytes, 0, size);
                Marshal.FreeHGlobal(buffer);

                return bytes;
            }
            catch (System.Exception err)
            {
                throw err;
            }


        }

        /// <summary>
        /// Method Name : Convert string to byte Array
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static byte[] ConvertStringToByteArray(string input)
        {
            // Gives one byte per character, so "AB" becomes {0x41, 0x42}; characters above 0x7F
            // become '?' by the encoder's default fallback.
            ASCIIEncoding encoding = new ASCIIEncoding();
            return (encoding.GetBytes(input));
        }

        /// <summary>
        /// Method Name :Combine 2 byte array.
        /// </summary>
        /// <param name="firstValue"></param>
        /// <param name="secondValue"></param>
        /// <returns></returns>
        public static byte[] CombineByteToUInt16(byte[] firstValue, UInt16[] secondValue)
        {
            // The length is the byte count plus two per UInt16, so 3 bytes and 2 values give 7
            // bytes. The UInt16 values are copied in the platform's memory byte order.
            byte[] combinedArray = new byte[firstValue.Length + secondValue.Length * sizeof(UInt16)];

            System.Buffer.BlockCopy(firstValue, 0, combinedArray, 0, firstValue.Length);
            // BlockCopy offsets and counts are in bytes, so the UInt16 data starts right after the
            // last byte of firstValue.
            System.Buffer.BlockCopy(secondValue, 0, combinedArray, firstValue.Length, secondValue.Length * sizeof(UInt16));
            return combinedArray;
        }

        public static byte[] CombineUInt16ToByte(UInt16[] firstValue, byte[] secondValue)
        {
            // This is the mirror of CombineByteToUInt16: the UInt16 block takes the first 2 ×
            // firstValue.Length bytes, and the plain bytes follow it.
            byte[] combinedArray = new byte[firstValue.Length * sizeof(UInt16) + secondValue.Length];
            System.Buffer.BlockCopy(firstValue, 0, combinedArray, 0, firstValue.Length * sizeof(UInt16));
            System.Buffer.BlockCopy(secondValue, 0, combinedArray, firstValue.Length * sizeof(UInt16), secondValue.Length);
            return combinedArray;
        }

        public static byte[] Combine(byte[] firstValue, byte[] secondValue)
        {
            byte[] combinedArray = new byte[firstValue.Length + secondValue.Length];
            System.Buffer.BlockCopy(firstValue, 0, combinedArray, 0, firstValue.Length);
            System.Buffer.BlockCopy(secondValue, 0, combinedArray, firstValue.Length, secondValue.Length);
            return combinedArray;
        }

        /// <summary>
        /// Gives the same result as Combine: firstValue followed by secondValue.
        /// </summary>
        public static byte[] CombinePIDName(byte[] firstValue, byte[] secondValue)
        {
            byte[] combinedArray = new byte[firstValue.Length + secondValue.Length];
            System.Buffer.BlockCopy(firstValue, 0, combinedArray, 0, firstValue.Length);
            System.Buffer.BlockCopy(secondValue, 0, combinedArray, firstValue.Length, secondValue.Length);
            return combinedArray;
        }

        public static UInt16[] CombinePIDName(UInt16[] firstValue, UInt16[] secondValue)
        {
            UInt16[] combinedArray = new UInt16[firstValue.Length + secondValue.Length];
            // BlockCopy counts bytes even for UInt16 arrays, which is why the sizeof factors are
            // here. With 2 and 3 elements, the second block starts at byte 4 and the result has 5
            // elements.
            System.Buffer.BlockCopy(firstValue, 0, combinedArray, 0, firstValue.Length * sizeof(UInt16));
            System.Buffer.BlockCopy(secondValue, 0, combinedArray, firstValue.Length * sizeof(UInt16), secondValue.Length * sizeof(UInt16));
            return combinedArray;
        }

        /// <summary>
        /// Method Name : Read file and returns its contents in byte form.
        /// </summary>
        /// <param name="filePath">filepath</param>
        /// <returns>byte array of file contents</returns>
        public static byte[] GetFileData(string filePath, int startPosition)
        {
            BinaryReader reader = null;
            try
            {
                // FileMode.Open with read-only access makes a missing file throw, and the catch
                // below reports it.
                reader = new BinaryReader(System.IO.File.Open(filePath, FileMode.Open, FileAccess.Read), System.Text.Encoding.Default);
                reader.BaseStream.Position = startPosition;
                reader.BaseStream.Seek(startPosition, SeekOrigin.Begin);
                // The buffer holds the bytes from startPosition to the end of the file. A
                // startPosition past the end gives a negative size, which throws.
                byte[] data = new byte[reader.BaseStream.Length - startPosition];
                int readLen = 0;

                do
                {
                    readLen = reader.Read(data, 0, data.Length);
                }
                while (readLen > 0);
                reader.BaseStream.Position = 0;
                return data;
            }
            catch (Exception err)
            {
                // Shows the error text to the user and then rethrows the original exception, so
                // callers still see the failure.
                System.Windows.Forms.MessageBox.Show("Function name : GetFileData()" + "\n" + "Error Message : " + err.Message.ToString());
                throw;
            }
            finally
            {
                if (reader != null)
                {
                    // Closing the BinaryReader also closes the FileStream under it.
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Builds a 32-bit value from the first four bytes, so the array needs at least four.
        /// Endianness 1 treats byte 0 as most significant and 0 treats byte 3 as most significant;
        /// any other value leaves PIDValue unchanged. For {0x12,0x34,0x56,0x78}, 1 gives 0x12345678
        /// and 0 gives 0x78563412.
        /// </summary>
        public static void BitShiftingAsPerEndianness(byte endianness, ref uint PIDValue, byte[] PIDListAndDataOffsetECUValue)
        {
            uint value = 0x0;
            if (endianness == 0x01)
            {
                PIDValue = PIDListAndDataOffsetECUValue[0]; PIDValue <<= 24;
                value = PIDListAndDataOffsetECUValue[1]; value <<= 16; PIDValue |= value;
                value = PIDListAndDataOffsetECUValue[2]; value <<= 8; PIDValue |= value;
                value = PIDListAndDataOffsetECUValue[3]; PIDValue |= value;
            }
            else if (endianness == 0x00)
            {
                PIDValue = PIDListAndDataOffsetECUValue[3]; PIDValue <<= 24;
                value = PIDListAndDataOffsetECUValue[2]; value <<= 16; PIDValue |= value;
                value = PIDListAndDataOffsetECUValue[1]; value <<= 8; PIDValue |= value;
                value = PIDListAndDataOffsetECUValue[0]; PIDValue |= value;
            }
        }

        /// <summary>
        /// Method Name :Convert Int 32 to byte value.
        /// </summary>
        /// <param name="I32"></param>
        /// <returns></returns>
        public static byte[] ConvertInt32ToByteArray(int I32)
        {
            // BitConverter uses the machine's byte order, so on a little-endian machine 1 gives
            // {1,0,0,0}.
            return BitConverter.GetBytes(I32);
        }

        /// <summary>
        ///     Conversion as PCS presented [15:8][7:0]
        /// </summary>
        /// <param name="A">PCS code</param>
        /// <returns>Reversed PCS code</returns>
        public static ushort ConvertTOLittleEndian(ushort A)
        {
            try
            {
                // Swaps the high and low bytes, so 0x1234 becomes 0x3412, and swapping twice gives
                // back the input.
                return (ushort)(((A & 0xFF00) >> 8) | ((A & 0xFF) << 8));
            }
            catch (System.Exception err)
            {
                throw err;
            }
        }
        #endregion
    }
}
