/*
 * Parses the binary scanner recording format into display data items, one per PID. ParseBinaryFile
 * first reads the header, which sets the file version, byte order, PID count, trigger position and
 * units configuration. If the version is supported, it then reads the data frame: first a
 * descriptor with a name and conversion data for every PID, then each PID's block of raw samples.
 * Raw samples go through token evaluation (before version 6) and native conversion through
 * DataConversion. The item type is chosen from the hybrid parameters or the conversion type. Break
 * markers among the samples are recorded, and the trigger sample number is worked out after all
 * PIDs are read.
 */
using System;
using System.Text;
using System.Collections.Generic;
using DortaTro.Scanner.DataDisplay;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using ScannerDataViewer.DataLoaders;

namespace DortaTro.ScannerDataViewer.DataLoaders
{
    class ScmDataLoader : BinaryFileDataLoader
    {
        /// <summary>
        /// Width in bytes of the title field in both header layouts.
        /// </summary>
        private const int VEHICLE_DESCRIPTION_LENGTH = 240;
        /// <summary>
        /// Annotation size in bytes: the version-1 header reads it as this many ASCII bytes, and
        /// the versioned header reads it as half as many two-byte characters.
        /// </summary>
        private const int ANNOTATION_LENGTH = 3000;
        private const int MAX_FILE_VERSION_SUPPORTED = 7;
        /// <summary>
        /// A raw sample equal to this marks a break in recording rather than a value.
        /// </summary>
        private const int BREAK_IN_DATA_MAGIC_NUMBER = 0x11AA11AA;

        /// <summary>
        /// Compared with the low byte of ConversionType. It equals VCI_CONV_STR, and ReadDataFrame
        /// tests it before IsStringTypeConversion, so type 3 becomes an option-list item.
        /// </summary>
        private const int USE_STRING_CONVERSION = 3;
        private const int USE_TIME_CONVERSION = 16;
        private const int USE_RATIO_PID_CONVERSION = 33;
        private const int VCI_CONV_BCD_ASCII = 40 + 24;
        private const int VCI_CONV_ASCII = 5;
        private const int VCI_CONV_ASCII_SP = 14;
        private const int VCI_CONV_VAG_STRINGLIST = 21;
        private const int VCI_CONV_4TO8_BYTE_STR = 20;
        private const int VCI_CONV_STR = 3;  
        private const int MOVIE_PID_UNIT_STRING_LENGTH = 8;      // Length of the Movie PID units.
        private const int STRING_BUILDER_LENGTH = 100; // Length of the string buffer.

        private const string NotUsedValue = "NOT USED";

        private const string AttributeNameAnnotation = "Annotation";
        private const string AttributeNameTitle = "Title";

        /// <summary>
        /// Gets one entry for each break marker in each PID, so an index that several PIDs share
        /// appears several times.
        /// </summary>
        private List<int> breakLineSampleIndexes = new List<int>();
        public ReadOnlyCollection<int> BreakLineSampleIndexes
        {
            get
            {
                return breakLineSampleIndexes.AsReadOnly();
            }
        }

        private int bufferPosition;
        private short pidCount;
        private int maxSampleCount;
        /// <summary>
        /// Distance of the trigger back from the end of the samples. A negative value means no
        /// trigger and leaves TriggerIsValid false.
        /// </summary>
        private int triggerPosition;

        private int triggerSampleNumber;
        public int TriggerSampleNumber
        {
            get
            {
                return triggerSampleNumber;
            }
        }

        private bool triggerIsValid;
        public bool TriggerIsValid
        {
            get
            {
                return triggerIsValid;
            }
        }

        private byte unitsConfiguration;

        /// <summary>
        /// Zero in the version-1 layout, which never sets it, so such files pass
        /// CheckVersionNumber.
        /// </summary>
        private int fileVersion;
        private int codePage;
        
        protected override void ParseBinaryFile()
        {
            ReadFileHeader();
            // An unsupported version shows a message and adds no data items; NotifyLoadingComplete
            // runs only after the whole frame has been read.
            if(CheckVersionNumber())
            {
                try 
	            {	        
                    ReadDataFrame();
                    NotifyLoadingComplete();		
	            }
	            catch (AccessViolationException)
	            {
		            // AccessViolationException can come from the native conversion calls; it is
		            // reported with the file version and the highest supported version.
		            MessageBox.Show(String.Format(global::ScannerDataViewer.Properties.Resources.ErrorOpeningFile, fileVersion.ToString(), Environment.NewLine, MAX_FILE_VERSION_SUPPORTED.ToString()), String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
	            }
            }
            else
            {      		
                MessageBox.Show(String.Format(global::ScannerDataViewer.Properties.Resources.SCMSupportedFiles, fileVersion.ToString(), Environment.NewLine, MAX_FILE_VERSION_SUPPORTED.ToString()), String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void ReadFileHeader()
        {
            // Read while BigEndian is still false, so the stamp is compared in little-endian
            // order.
            uint val = (uint)ReadInt32();

            if (val == 0x534C444D)
            {
                ReadVersionFileHeader();
            }
            else
            {
                // A file without the stamp uses the version-1 layout, and these four bytes already
                // carry its byte-order flag.
                ReadVersion1FileHeader(val);
            }
        }

        private bool CheckVersionNumber()
        {
            return fileVersion <= MAX_FILE_VERSION_SUPPORTED; 
        }

        private void ReadVersionFileHeader()
        {
            // These 16 bytes come before the annotation, which is 1500 two-byte characters (3000
            // bytes).
            Skip(8 + 4 + 4); // time(8) & srndx1(4) & unused(4)
            string annotation = ReadUnicodeString(ANNOTATION_LENGTH / 2);
            SetDataAttribute(AttributeNameAnnotation, annotation);

            fileVersion = ReadByte();
            // Set after the annotation, so the file's byte order applies to the multi-byte fields
            // from here on.
            BigEndian = ReadByte() != 0;
            Skip(2); // pad

            string title = ReadAsciiString(VEHICLE_DESCRIPTION_LENGTH);
            SetDataAttribute(AttributeNameTitle, title);

            ReadInt16(); // reserved

            pidCount = ReadInt16();

            bufferPosition = ReadInt32();
            triggerPosition = ReadInt32();

            // Version 4 and later insert a 4-byte date before the reserved bytes, and version 7
            // and later add a 4-byte code page after the units byte.
            if (fileVersion >= 0x04)
            {
                Skip(4); // Date
            }

            Skip(3); // rsv1[3]

            unitsConfiguration = ReadByte();

            if(fileVersion >= 0x07)
            {
                codePage = ReadInt32();
            }
            
            // Passed to the native conversion before any samples are converted; the version-1 path
            // does not call this.
            DataConversion.SetScannerUnitsConfiguration(unitsConfiguration);
        }

        private void ReadVersion1FileHeader(uint stampDw)
        {
            // Bits 8 to 15 of the stamp give the byte order. For example, 0x00000100 masks to
            // 0x0100 and shifts to 1, so the file is big-endian.
            BigEndian = ((stampDw & 0xff00) >> 8) != 0;

            string title = ReadAsciiString(VEHICLE_DESCRIPTION_LENGTH);
            SetDataAttribute(AttributeNameTitle, title);

            string annotation = ReadAsciiString(ANNOTATION_LENGTH);
            SetDataAttribute(AttributeNameAnnotation, annotation);

            // A reserved 16-bit field that is read and discarded; the final Skip(4) likewise
            // passes over four bytes.
            ReadInt16();
            pidCount = ReadInt16(); 
            bufferPosition = ReadInt32(); 
            triggerPosition = ReadInt32(); 
            Skip(4);
        }

        private void ReadDataFrame()
        {
            int sampleCount = maxSampleCount = 0;
            // Every descriptor comes before every sample block, so names and conversion data are
            // collected for all PIDs first.
            String[] names = new String[pidCount];
            ExtendedDataWrapper[] conversionData = new ExtendedDataWrapper[pidCount];

            // read in the pid data for each pid
            if (fileVersion < 7)
            {
                for (short pidIndex = 0; pidIndex < pidCount; ++pidIndex)
                {
                    Skip(2); // item body size
                    // Before version 7 a name is fixed at 40 two-byte characters (80 bytes); later
                    // versions put the name's character count in front of it.
                    names[pidIndex] = ReadUnicodeString(40);
                    conversionData[pidIndex] = ReadConversionData();
                }
            }
            else
            {
                for (short pidIndex = 0; pidIndex < pidCount; ++pidIndex)
                {
                    Skip(2); // item body size
                    var charSize = ReadInt16(); // number of 2 byte characters in the string.
                    names[pidIndex] = ReadUnicodeString(charSize);
                    conversionData[pidIndex] = ReadConversionData();
                }
            }

            for(int pidIndex = 0; pidIndex < pidCount; pidIndex++)
            {
                ReadInt32(); // height
                // Each PID's block starts with two 32-bit values, and only the second, the sample
                // count, is used.
                sampleCount = ReadInt32(); // width

                // Checks the count before allocating, so a damaged count cannot ask for an array
                // larger than the remaining data allows.
                CheckSampleCountFitsInStream(sampleCount);

                if(sampleCount > maxSampleCount)
                {
                    maxSampleCount = sampleCount;
                }

                // Sized to the largest count seen so far, so when a PID has fewer samples than an
                // earlier one, the tail of its array stays 0.
                double[] samples = new double[maxSampleCount];

                string[] optionList = (conversionData[pidIndex].ConversionData.PrimaryUnits != null) ? conversionData[pidIndex].ConversionData.PrimaryUnits.Split(','): new string[0];
                string units = String.Empty;
                int rawValue = 0;

                ConversionData parameters = conversionData[pidIndex].ConversionData;

                // Only the low byte selects the conversion; for example, 0x0203 gives 3.
                int conversionType = (parameters.ConversionType & 0xff);

                // Prepare the PID parameters for the correct conversion.
                // This populates the movie PID units.
                parameters.MoviePidUnitString = GetPidUnits(names[pidIndex]);

                // Written back so that ConvertValue receives the wrapper's conversion data with
                // the unit string set above.
                conversionData[pidIndex].ConversionData = parameters;

                bool errorOccuredConverting = false;

                for (int sampleIndex = 0; sampleIndex < sampleCount; sampleIndex++)
                {
                    int sample = ReadInt32();
                    // A break records its index and reuses the previous raw value, so its
                    // converted value repeats the last real sample, or is built from 0 if the
                    // break comes first.
                    if (sample == BREAK_IN_DATA_MAGIC_NUMBER)
                    {
                        breakLineSampleIndexes.Add(sampleIndex);
                    }
                    else
                    {
                        rawValue = sample;
                    }
                    samples[sampleIndex] = ConvertValue(rawValue, conversionData[pidIndex].ConversionData, ref errorOccuredConverting, ref units);
                }

                // Conversion failures are reported once per PID, after all its samples, naming the
                // PID and the masked conversion type.
                if (errorOccuredConverting)
                {
                    MessageBox.Show("Error occured opening: " + names[pidIndex] + " Conversion type: " + conversionType.ToString());
                }

                // A NONE units text from the conversion is shown as no units.
                if (units == "NONE")
                {
                    units = string.Empty;
                }

                SortedDictionary<int, string> optionListAsSortedList = new SortedDictionary<int, string>();

                // data is string or option type, K-Line currently fits in this section
                if (conversionData[pidIndex].HybridParameters.Count > 0) 
                {                    
                    ConversionData convData = conversionData[pidIndex].ConversionData;

                    // Branches are tried in order: hybrid parameters first, then the option-list
                    // type, then the other string types, and otherwise a numeric item with the
                    // primary decimal count.
                    PrepareHybridDataItem(pidIndex,
                                          names[pidIndex],
                                          convData.PrimaryUnits,
                                          samples,
                                          conversionData[pidIndex].GetHybridParameterValues(samples),
                                          convData.PrimaryDecimals);
                }
                else if (conversionType == USE_STRING_CONVERSION)
                {
                    optionListAsSortedList = new SortedDictionary<int, string>();
                    
                    // PrimaryUnits serves here as a comma-separated list, keyed by position:
                    // "Off,On" gives {0: Off, 1: On}.
                    for (int optionIndex = 0; optionIndex < optionList.Length; optionIndex++)
                    {
                        optionListAsSortedList.Add(optionIndex, optionList[optionIndex]);
                    }
                    
                    PrepareDataItem(pidIndex, names[pidIndex], string.Empty, samples, optionListAsSortedList);
                }
                else if (IsStringTypeConversion(conversionType))
                {
                    // Texts come from converting each sample and are keyed by the sample's integer
                    // value.
                    optionListAsSortedList = ConvertStringValues(samples, conversionData[pidIndex].ConversionData);

                    PrepareDataItem(pidIndex, names[pidIndex], string.Empty, samples, optionListAsSortedList);
                }
                else  // Normal PID
                {
                    int decimals = conversionData[pidIndex].ConversionData.PrimaryDecimals;
                    PrepareDataItem(pidIndex, names[pidIndex], units, samples, decimals);
                }
            }

            if (triggerPosition >= 0)
            {
                // Uses the sample count of the last PID read. For example, 500 samples with
                // triggerPosition 100 give sample 400, while triggerPosition 600 gives -100 and
                // leaves TriggerIsValid false.
                triggerSampleNumber = sampleCount - triggerPosition;
                triggerIsValid = (triggerSampleNumber > 0);
            }
        }

        private void CheckSampleCountFitsInStream(int sampleCount)
        {
            Stream stream = Reader.BaseStream;
            // The product is computed as a long so a huge count cannot overflow int; for example,
            // 1000 samples need 4000 bytes left in the stream.
            if ((long)sampleCount * sizeof(int) > stream.Length - stream.Position)
            {
                throw new InvalidDataException("Sample count exceeds the data in the file");
            }
        }

        private SortedDictionary<int, string> ConvertStringValues(double[] samples, ConversionData conversionData)
        {
            SortedDictionary<int, string> optionListAsSortedList = new SortedDictionary<int, string>();

            StringBuilder unitsBuffer = new StringBuilder(STRING_BUILDER_LENGTH); // Length of the string buffer.
            StringBuilder notUsedBuffer = new StringBuilder(NotUsedValue);

            for (int sampleIndex = 0; sampleIndex < samples.Length; sampleIndex++)
            {
                StringBuilder valueBuffer = new StringBuilder(STRING_BUILDER_LENGTH); // Length of the string buffer.
                // These samples hold evaluated values that ConvertValue left unconverted, so they
                // are whole numbers here.
                int sample = Convert.ToInt32(samples[sampleIndex]);

                DataConversion.ConvertValueByParams(sample,
                                                    valueBuffer, valueBuffer.Capacity + 1,
                                                    unitsBuffer, unitsBuffer.Capacity + 1,
                                                    ref conversionData, notUsedBuffer,
                                                    true, 0);

                // A repeated value keeps the text from its first occurrence; for example, the
                // samples 2, 5, 2 produce two entries.
                if (!optionListAsSortedList.ContainsKey(sample))
                {
                    optionListAsSortedList.Add(sample, valueBuffer.ToString());
                }
            }
            
            return optionListAsSortedList;
        }

        private ExtendedDataWrapper ReadConversionData()
        {
            ExtendedDataWrapper dataWrapper = new ExtendedDataWrapper();
            ConversionData conversion = new ConversionData();

            // The field order is fixed: type, primary units, alternate units, the two decimal
            // counts, equation, 1000 token bytes, the units list, then 10 generic bytes.
            conversion.ConversionType = ReadInt16();
            // Strings have a one-byte length before version 5 and a two-byte length from version 5
            // on.
            conversion.PrimaryUnits = fileVersion < 0x05 ? ReadAsciiStringField() : ReadAsciiStringFieldWith2ByteHeader();
            conversion.AlternateUnits = fileVersion < 0x05 ? ReadAsciiStringField() : ReadAsciiStringFieldWith2ByteHeader();
            conversion.PrimaryDecimals = ReadByte();
            conversion.AlternateDecimals = ReadByte();
            conversion.Equation = fileVersion < 0x05 ? ReadAsciiStringField() : ReadAsciiStringFieldWith2ByteHeader();

            conversion.BaseTokens = new byte[1000];
            Reader.Read(conversion.BaseTokens, 0, 1000);

            conversion.UnitsArrayItems = ReadByte();
            // 255 slots cover any count a single byte can hold; each used slot gets a copy of its
            // string in unmanaged memory from Marshal.StringToHGlobalAnsi.
            conversion.UnitsArray = new IntPtr[255]; // Array of strings.
            for (int itemIndex = 0; itemIndex < conversion.UnitsArrayItems; itemIndex++)
            {
                conversion.UnitsArray[itemIndex] = Marshal.StringToHGlobalAnsi(fileVersion < 0x05 ? ReadAsciiStringField() : ReadAsciiStringFieldWith2ByteHeader());
            }

            conversion.GenericData = new byte[10];
            Reader.Read(conversion.GenericData, 0, 10);

            // Version 7 and later add the hybrid parameter ranges after the generic bytes.
            if (fileVersion >= 0x07)
            {
                // Creation of a hybrid perameter collection
                dataWrapper = ReadHybridPidData(dataWrapper);
            }

            dataWrapper.ConversionData = conversion;

            return dataWrapper;
        }

        private ExtendedDataWrapper ReadHybridPidData(ExtendedDataWrapper dataWrapper)
        {
            // A one-byte count, then for each entry a name with a two-byte length and a 32-bit
            // lower and upper bound.
            int hybridPidCount = ReadByte();
            for (int i = 0; i < hybridPidCount; i++)
            {
                string hybridParameterName = ReadAsciiStringFieldWith2ByteHeader();
                int lowerBound = ReadInt32();
                int upperBound = ReadInt32();
                dataWrapper.AddHybridPid(hybridParameterName, lowerBound, upperBound);
            }
            return dataWrapper;
        }

        /// <summary>
        /// Converts a raw vlaue (sample) to a PID value
        /// </summary>
        private double ConvertValue(int rawValue, ConversionData conversionData, ref bool errorOccuredConverting, ref string units)
        {
            // Before version 6 the raw value runs through the stored token expression; from
            // version 6 on it is used as it is.
            int evaluatedValue = CalculateEvaluatedValue(rawValue, conversionData);
            double convertedValue = evaluatedValue;
            
            // Skipped values, meaning string types and the value 0x11551155, keep the evaluated
            // integer.
            if (!ShouldSkipConversion(evaluatedValue, conversionData.ConversionType & 0xff))
            {
                StringBuilder valueBuffer = new StringBuilder(STRING_BUILDER_LENGTH); // Length of the string buffer.
                StringBuilder unitsBuffer = new StringBuilder(STRING_BUILDER_LENGTH); // Length of the string buffer.

                StringBuilder notUsedBuffer = new StringBuilder(NotUsedValue);
                try
                {
                    DataConversion.ConvertValueByParams(evaluatedValue,
                                                        valueBuffer, valueBuffer.Capacity + 1,
                                                        unitsBuffer, unitsBuffer.Capacity + 1,
                                                        ref conversionData, notUsedBuffer,
                                                        true, 0);
                }
                catch(Exception)
                {
                    // A throwing conversion only sets the flag. The buffer text is still parsed
                    // below, and if it is not a number the evaluated integer is kept.
                    errorOccuredConverting = true;
                }
                // Overwritten on every converted sample, so a PID's units are those of its last
                // converted sample.
                units = unitsBuffer.ToString();

                double tempConvertedValue;
                // NumberStyles.Any with the invariant culture accepts signs, a '.' decimal point
                // and thousands separators. For example, "12.5" gives 12.5, while text such as
                // "OPEN" keeps the evaluated value.
                if (!Double.TryParse(valueBuffer.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out tempConvertedValue))
                {
                    tempConvertedValue = evaluatedValue;
                }

                convertedValue = tempConvertedValue;
            }

            return convertedValue;
        }

        private bool ShouldSkipConversion(int evaluatedValue, int conversionType)
        {
            bool skipConversion = (evaluatedValue == 0x11551155);

            if(conversionType == USE_STRING_CONVERSION || IsStringTypeConversion(conversionType))
            {
                skipConversion = true;
            }

            return skipConversion;
        }
        
        private bool IsStringTypeConversion(int conversionType)
        {
            bool stringType = false;

            switch (conversionType)
            {
                case VCI_CONV_STR:
                case VCI_CONV_ASCII:
                case VCI_CONV_ASCII_SP:
                case USE_TIME_CONVERSION:
                case VCI_CONV_4TO8_BYTE_STR:
                case VCI_CONV_VAG_STRINGLIST:
                case USE_RATIO_PID_CONVERSION:
                case VCI_CONV_BCD_ASCII:
                    stringType = true;
                    break;
            }

            return stringType;
        }

        /// <summary>
        /// Calculate a evaluated value based on a raw value and conversion data
        /// </summary>
        private unsafe int CalculateEvaluatedValue(int rawValue, ConversionData conversionData)
        {
            int evaluatedValue = 0;
            
            if (fileVersion < 6)
			{
                // fixed pins the token array so the native evaluator gets a stable pointer;
                // rawValue is passed by address as the single input.
                fixed (byte* tokens = conversionData.BaseTokens)
                {
                    evaluatedValue = DataConversion.tok_Evaluate(tokens, 1, &rawValue, null, null);
                }
			}
			else
			{
				evaluatedValue = rawValue;
			}
            return evaluatedValue;
        }

        // Converts the PID units string from the PID description to a fixed length char[] of the correct length.
        private char[] GetPidUnits(string pidName)
        {
            // Length of the string buffer.
            char[] pidUnitString = new char[MOVIE_PID_UNIT_STRING_LENGTH];

            // For example, "Coolant Temp (°C)" gives "°C", padded to "°C      ". Text longer than
            // 8 characters is cut to its first 8.
            string processString = StripPrimaryUnits(pidName);
                
            int processStringLength = processString.Length > MOVIE_PID_UNIT_STRING_LENGTH ? MOVIE_PID_UNIT_STRING_LENGTH : processString.Length;

            int i = 0;
            // Pad the string to the correct number of characters with whitespace.
            for (; i < processStringLength; ++i)
            {
                pidUnitString[i] = processString[i];
            }

            for (i = processStringLength; i < MOVIE_PID_UNIT_STRING_LENGTH; ++i)
            {
                pidUnitString[i] = ' ';
            }

            return pidUnitString;
        }

        private string StripPrimaryUnits(string pidName)
        {
            string primaryUnitsString = string.Empty;

            // The last '(' and the last ')' are used, and the close must come after the open. A
            // name without such a pair gives an empty string, which leaves the unit field all
            // spaces.
            int openParenthesisLocation = pidName.LastIndexOf('(');
            int closeParenthesisLocation = pidName.LastIndexOf(')');

            if (openParenthesisLocation != -1 &&
                closeParenthesisLocation != -1 &&
                closeParenthesisLocation > openParenthesisLocation)
            {
                primaryUnitsString = pidName.Substring(openParenthesisLocation + 1, closeParenthesisLocation - openParenthesisLocation - 1);
            }

            return primaryUnitsString;
        }
    }
}
