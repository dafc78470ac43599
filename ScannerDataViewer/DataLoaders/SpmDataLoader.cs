/*
 * Reads a version-1 SPM binary stream. ParseBinaryFile reads the header, reads the data frame of
 * up to 175 PID records only if the header is accepted, and signals completion in both cases. Each
 * record is stored in fixed-size blocks of MAX_PID_FRAMES slots, so the stream stays aligned even
 * when fewer frames hold data. Before each PID is handed to the base class, its text values are
 * parsed into doubles and units, and non-numeric texts are kept as labels keyed by raw value.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DortaTro.ScannerDataViewer.DataLoaders
{
	internal class SpmDataLoader : BinaryFileDataLoader
	{
		protected override void ParseBinaryFile()
		{
			if (ReadFileHeader())
			{
				ReadDataFrame();
			}

			NotifyLoadingComplete();
		}

		/// <summary>
		/// Any version other than 1 shows an error box and returns false. The byte-order flag is
		/// stored in BigEndian before the first 16-bit field is read. Unknown platform codes add no
		/// attribute.
		/// </summary>
		private bool ReadFileHeader()
		{
			byte version = ReadByte();
			if (version != 1)
			{
				string message = global::ScannerDataViewer.Properties.Resources.ErrorOpeningFile + '\n' + global::ScannerDataViewer.Properties.Resources.OnlyVersionOneSpmFiles;
				DortaTro.Scanner.DataDisplay.UIBase.MessageBoxProvider.ShowMessageBox(message, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			this.BigEndian = ReadByte() == 1;

			// Data platform
			short dataPlatform = ReadInt16();
			string dataPlatformName = null;
			switch (dataPlatform)
			{
				case 1:
					dataPlatformName = "Modis";
					break;
				case 2:
					dataPlatformName = "Solus";
					break;
				case 3:
					dataPlatformName = "Ethos";
					break;
				case 4:
					dataPlatformName = "ShopStream";
					break;
			}
			if (dataPlatformName != null)
			{
				SetDataAttribute("Originating Data Platform", dataPlatformName);
			}

			// Description
			string title = ReadAsciiString(120);
			SetDataAttribute("Title", title);

			// Annotation fields
			string annotation = ReadAsciiString(1500);
			SetDataAttribute("Annotation", annotation);

			// Trace.Assert only reports a nonzero compression field, and reading continues either
			// way.
			System.Diagnostics.Trace.Assert(ReadInt16() == 0, "Compressed SPM files cannot be read");

			// Reserved
			ReadInt16();

			// Buffer size
			this.bufferPosition = ReadInt32();

			// Date stamp
			ReadInt32();

			// Data Attribute
			ReadInt16();
			return true;
		}

		private void ReadDataFrame()
		{
			// Test point name
			ReadAsciiString(129);

			// Pid count
			this.pidCount = ReadByte();

			// Pids per set
			for (int count = 0; count < 3; count++)
			{
				ReadByte();
			}

			// Sample point information
			this.startFrame = ReadByte();
			this.endFrame = ReadByte();
			// Counts the slots from start to end around a ring of MAX_PID_FRAMES. Example: start
			// 10 and end 20 give (20 + 229 - 10) % 230 = 9, and start 225 and end 5 give 9 % 230 =
			// 9.
			this.numberOfFrames = (this.endFrame + MAX_PID_FRAMES - 1 - this.startFrame) % MAX_PID_FRAMES;

			// Delay between pids
			ReadByte();

			// 175 pids in each data frame
			for (int index = 0; index < 175; index++)
			{
				if (!ReadPid(index))
				{
					break;
				}
			}
		}

		private bool ReadPid(int pidIndex)
		{
			// Pid name
			string pidName = ReadAsciiString(42);
			if (pidName == string.Empty)
			{
				// Processing of Pids is complete for this set of Pids

				return false;
			}

			// Pid raw values
			int[] rawValues = new int[this.numberOfFrames];
			// Only numberOfFrames slots are kept. The other MAX_PID_FRAMES - numberOfFrames slots
			// of each block are read and dropped, so the next block starts at its fixed offset.
			int index = 0;
			while (index < this.numberOfFrames)
			{
				rawValues[index] = ReadInt32();
				index++;
			}
			// Skip unset raw values.
			while (index++ < MAX_PID_FRAMES)
			{
				ReadInt32();
			}

			// Pid converted values
			string[] convertedValues = new string[this.numberOfFrames];
			index = 0;
			while (index < this.numberOfFrames)
			{
				convertedValues[index] = ReadAsciiString(41);
				index++;
			}
			// Skip unset converted values.
			while (index++ < MAX_PID_FRAMES)
			{
				ReadAsciiString(41);
			}

			// Pid failure data
			ReadInt32();

			index = 0;
			while (index < this.numberOfFrames)
			{
				ReadByte();
				index++;
			}
			// Skip unset failure data.
			while (index++ < MAX_PID_FRAMES)
			{
				ReadByte();
			}

			// High and low limit
			ReadInt32();
			ReadInt32();

			// Low and high limit count
			ReadAsciiString(41);
			ReadAsciiString(41);

			PrepareDataItem(pidIndex, pidName, rawValues, convertedValues);
			return true;
		}

		private void PrepareDataItem(int pidIndex, string pidName, int[] rawValues, string[] convertedValues)
		{
			// The label map and units are reset for each PID because ParseValue fills them. Units
			// end up as those of the last numeric value parsed, and any stored label selects the
			// overload that also takes the label map.
			this.stringValues = new SortedDictionary<int, string>();
			this.units = string.Empty;

			double[] values = ConvertToDoubleValues(rawValues, convertedValues);

			if (this.stringValues.Count == 0)
			{
				base.PrepareDataItem(pidIndex, pidName, this.units, values);
			}
			else
			{
				base.PrepareDataItem(pidIndex, pidName, this.units, values, this.stringValues);
			}
		}

		private double[] ConvertToDoubleValues(int[] rawValues, string[] convertedValues)
		{
			double[] doubles = new double[rawValues.Length];

			for (int index = 0; index < rawValues.Length; index++)
			{
				// Rotates the frames so the output starts at startFrame. Example: with 4 frames
				// and startFrame 2, slots are read in the order 2, 3, 0, 1.
				int i = (index + this.startFrame) % this.numberOfFrames;
				doubles[index] = ParseValue(rawValues[i], convertedValues[i]);
			}

			return doubles;
		}

		private double ParseValue(int rawValue, string convertedValue)
		{
			// Extract double value from converted value
			double value = 0.0;

			// The appended space makes the digit loop stop inside the string. A blank value
			// becomes a single space and is stored as an empty label.
			convertedValue = convertedValue.TrimStart() + ' ';
			if (((convertedValue[0] < '0') || (convertedValue[0] > '9')) && (convertedValue[0] != '-'))
			{
				// Text that starts with neither a digit nor a minus sign is stored as the label
				// for this raw value, replacing any earlier label for that value, and the raw
				// value itself is returned.
				this.stringValues[rawValue] = convertedValue.TrimEnd();
				return rawValue;
			}

			int index = 0;
			// divisor stays 0 until a '.' sets it to 1, then grows tenfold with each later digit.
			// Example: "-12.5 V" gives 125 / 10, negated to -12.5, with units "V".
			int divisor = 0;
			bool negative = convertedValue[0] == '-';
			if (negative)
			{
				index++;
			}
			while (((convertedValue[index] >= '0') && (convertedValue[index] <= '9')) || (convertedValue[index] == '.'))
			{
				if ((convertedValue[index] >= '0') && (convertedValue[index] <= '9'))
				{
					value *= 10;
					value += convertedValue[index] - '0';
					divisor *= 10;
				}
				else if (convertedValue[index] == '.')
				{
					divisor = 1;
				}

				index++;
			}

			if (divisor != 0)
			{
				value /= divisor;
			}
			if (negative)
			{
				value = -value;
			}

			// Extract units from converted value
			this.units = convertedValue.Substring(index).Trim();

			return value;
		}

		private int bufferPosition;
		private int startFrame;
		private int endFrame;
		private int numberOfFrames;
		private SortedDictionary<int, string> stringValues;
		private string units;
		private short pidCount;
		private const int MAX_PID_FRAMES = 230;
	}
}
