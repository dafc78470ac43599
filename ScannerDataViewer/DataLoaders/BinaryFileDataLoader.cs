/*
 * Reads a binary file or an in-memory stream through a BinaryReader and hands parsing to a
 * subclass's ParseBinaryFile, which runs while the reader is open and pulls fields through the
 * helpers here. Load and LoadStream differ only in their source: both dispose the reader when
 * parsing ends and then return the DisplayData the subclass filled. The helpers share the reader
 * and a BigEndian flag. ReadInt16 and ReadInt32 honour the flag, which the subclass sets while
 * reading its header. The string readers choose a decoding from the ChineseMarketInstallation
 * setting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using DortaTro.Scanner.DataDisplay;
using System.Runtime.InteropServices;
using DortaTro.ScannerDataViewer;

namespace DortaTro.ScannerDataViewer.DataLoaders
{
    abstract class BinaryFileDataLoader : StaticDataLoader
    {
        /// <summary>
        /// Encoding given to the BinaryReader; the string helpers below read raw bytes and decode
        /// them themselves rather than through the reader's char methods.
        /// </summary>
        readonly Encoding unicode = Encoding.Unicode;

        /// <summary>
        /// Set by Load or LoadStream and disposed when they return, so it and the Reader property
        /// can only be used from inside ParseBinaryFile.
        /// </summary>
        private BinaryReader reader;

        public sealed override StaticDisplayData Load(String fileName)
        {
            // Opened read-only with FileShare.Read, so other processes may read the file while it
            // is parsed but may not write to it.
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (reader = new BinaryReader(fs, unicode))
                {
                    ParseBinaryFile();
                }
            }
            return DisplayData;
        }

        public StaticDisplayData LoadStream(MemoryStream scmStream)
        {
            // Disposing the BinaryReader also closes the caller's stream, so the MemoryStream
            // cannot be read again after this returns.
            using(reader = new BinaryReader(scmStream, unicode))
            {
                ParseBinaryFile();
            }
            return DisplayData;
        }

        protected abstract void ParseBinaryFile();

        #region Helper methods

        /// <summary>
        /// False by default, which means little-endian; a subclass sets it while reading its
        /// header, before any multi-byte value that depends on it.
        /// </summary>
        private bool bigEndian;
        protected bool BigEndian
        {
            get
            {
                return bigEndian;
            }
            set
            {
                bigEndian = value;
            }
        }
        protected BinaryReader Reader
        {
            get
            {
                return reader;
            }
        }

        /// <summary>
        /// Advances by reading one byte at a time; running past the end raises the reader's
        /// EndOfStreamException.
        /// </summary>
        protected void Skip(int byteCount)
        {
            while (byteCount-- != 0)
                reader.ReadByte();
        }

        /// <summary>
        /// Read ascii string referenced by a byte count at start
        /// </summary>
		protected string ReadAsciiStringField()
		{
			// A one-byte count limits the field to 255 bytes of text.
			byte length = ReadByte();
			return ReadAsciiString(length);
        }
        
	    /// <summary>
		/// Read ascii string referenced by a 2 byte count at start 
		/// </summary>
		protected string ReadAsciiStringFieldWith2ByteHeader()
		{
			// The count is read through ReadInt16, so it follows the BigEndian flag.
			short length = ReadInt16();
			return ReadAsciiString(length);
		}

		protected string ReadAsciiString(int length)
		{
			// Stays null when length is 0, so callers get null rather than an empty string for an
			// empty field.
			string str = null;
			if (length != 0)
			{
				byte[] streamBytes = reader.ReadBytes(length);

                if (global::ScannerDataViewer.Properties.Settings.Default.ChineseMarketInstallation)
                {
                    str = ReadAsciiStringFromChineseMarket(streamBytes);
                }
                else
                {
                    str = Encoding.Default.GetString(streamBytes);
                }
				
				// Everything after the first NUL is dropped, so a fixed-width field padded with
				// NULs yields only its text.
				str = GetSubStringToFirstNullTerminator(str);
			}

			return str;
		}

        private string GetSubStringToFirstNullTerminator(string value)
        {
            if (value.Contains("\0"))
            {
                value = value.Substring(0, value.IndexOf('\0'));
            }

            return value;
        }

	    private string ReadAsciiStringFromChineseMarket(byte[] streamBytes)
	    {
	        string localisedString;

	        Encoding chineseEncoding = Encoding.GetEncoding(936);
            Encoding westernEncoding = Encoding.GetEncoding(1252);

            string asChinese = chineseEncoding.GetString(streamBytes);
            string asWestern = westernEncoding.GetString(streamBytes);
            
            asChinese = ReplaceIncorrectChineseCharacters(asChinese);
            
            // Both decodings come from the same bytes. The Western one is chosen only when the
            // Chinese result holds a '?' and the Western one holds none, treating '?' as a sign of
            // bytes that did not decode; the replacement above never adds a '?', so it does not
            // affect this choice.
            if (asChinese.Contains("?") && !asWestern.Contains("?"))
            {
                localisedString = asWestern;
            }
            else
            {
                localisedString = asChinese;
            }

            return localisedString;
	    }

	    /// <summary>
	    /// Due to identical characters in different encoding systems, some characters need to be replaced to display in Chinese
	    /// </summary>
	    private string ReplaceIncorrectChineseCharacters(string chineseString)
	    {
	        string degreesCentigrade = "℃";
	        string degreesFarenheit = "℉";

	        string wrongDegreesCentigrade = "癈";
	        string wrongDegreesFarenheit = "癋";

	        chineseString = chineseString.Replace(wrongDegreesCentigrade, degreesCentigrade);
	        chineseString = chineseString.Replace(wrongDegreesFarenheit, degreesFarenheit);
	         
	        return chineseString;
	    }

        static void WriteErrorToConsole(int errorCode)
        {
            if (errorCode == 0)
            {
                Console.WriteLine("Error " + Marshal.GetLastWin32Error());
            }
        }

        protected string ReadUnicodeString(int length)
		{
		    string str;
			// length counts two-byte characters, so a length of 40 reads 80 bytes.
			byte[] streamBytes = reader.ReadBytes(length * 2);
            if (global::ScannerDataViewer.Properties.Settings.Default.ChineseMarketInstallation)
            {
                str = Encoding.Unicode.GetString(streamBytes);
            }
            else
            {
                byte[] workingArray = null;
                byte[] outputArray = streamBytes;

                // Convert unicode byte array to ASCII, use first byte, second byte is '0' when displaying latin characters
                // e.g. "5.8 V"
                if (streamBytes.Length > 1 && streamBytes[1] == 0)
                {
                    // For "5.8 V" the 10 bytes 35 00 2E 00 38 00 20 00 56 00 become the 5 bytes 35
                    // 2E 38 20 56. Only the second byte is tested, so a string whose first
                    // character has a non-zero high byte is decoded from all its raw bytes with
                    // Encoding.Default.
                    int charCount = streamBytes.Length / 2;
                    workingArray = new byte[charCount];

                    for (int i = 0; i < charCount; i++)
                    {
                        workingArray[i] = streamBytes[i * 2];
                    }
                    outputArray = workingArray;
                }
				
                str = Encoding.Default.GetString(outputArray);
            }



		    // Applied in both branches, so text after the first NUL character is cut.
		    str = GetSubStringToFirstNullTerminator(str);

            return str;
		}

	    private string ReadStringToNullTerminatorFromChars(IEnumerable<char> chars)
	    {
	        StringBuilder sb = new StringBuilder();
            
            foreach( char c in chars )
            {
                if (c == 0)
                    break;
                sb.Append(c);
            }

            return sb.ToString().Trim();
	    }

	    public byte ReadByte()
        {
            return reader.ReadByte();
        }

	    public short ReadInt16()
        {
            // Bytes 0x01 0x02 give 0x0102 = 258 here, where the little-endian reader would give
            // 0x0201 = 513.
            if (bigEndian)
            {
                short val = reader.ReadByte();
                val <<= 8;
                val += reader.ReadByte();
                return val;
            }

            return reader.ReadInt16();
        }

	    public int ReadInt32()
        {
            if (bigEndian)
            {
                // Each step shifts the bytes read so far up by 8 bits, so the bytes 00 00 01 00
                // give 256.
                int val = reader.ReadByte();
                val <<= 8;
                val += reader.ReadByte();
                val <<= 8;
                val += reader.ReadByte();
                val <<= 8;
                val += reader.ReadByte();
                return val;
            }
            return reader.ReadInt32();
        }
        #endregion
    }
}
