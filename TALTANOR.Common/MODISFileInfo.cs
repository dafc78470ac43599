/*
 * Defines data shapes and reference tables for MODIS files: a raw document-id and clock record, a
 * header struct whose fields are all strings, and a static class holding size limits, a file
 * stamp, a base year and fixed lists of makes, sensor names and test conditions. ModisHeaderInfo
 * exposes Year both as the stored string and, through IHeaderInfo, as an integer parsed on every
 * read. IsValidHeaderString checks text against the byte limit for additional information after
 * converting it with DortatroFileMgmt.
 */
namespace TALTANOR.Common
{
    /// <summary>
    /// Holds a document id and a real-time-clock value as raw bytes. The constructor sizes the
    /// arrays from docIdLength and rtcLength. The default struct value leaves both arrays null.
    /// </summary>
    public struct SNFILE_FORMAT
    {
        byte[] DocId;			/* Document id */
        byte[] RTCvalue;			/* Real Time Clock */

        /// <summary>
        /// Lengths are byte counts; 0 gives empty arrays and a negative length makes array creation
        /// throw OverflowException.
        /// </summary>
        public SNFILE_FORMAT(int docIdLength, int rtcLength)
        {
            DocId = new byte[docIdLength];
            RTCvalue = new byte[rtcLength];
        }        
    }

    /// <summary>
    /// As a struct it is copied on assignment, so setting a property on a copy leaves the original
    /// unchanged.
    /// </summary>
    public struct ModisHeaderInfo : IHeaderInfo
    {
        private string m_year;
        private string m_make;
        private string m_model;
        private string m_testSensor;
        private string m_testConditionResult;

        public string Year
        {
            get { return m_year; }
            set { m_year = value; }
        }
        /// <summary>
        /// Explicit implementation: this integer view is reached only through an IHeaderInfo
        /// reference, while the struct's own Year stays a string.
        /// </summary>
        int IHeaderInfo.Year
        {
            get 
            {
                int intValue;
                // Text that is not an integer reads as 0; for example, Year set to YearOther
                // ("Other") or left null both give 0.
                if (int.TryParse(m_year,out intValue))
                { 
                    return intValue;
                }
                else
                {
                    return 0;
                }
            }
            // Writing through the interface stores the decimal text, so 42 becomes "42" and reads
            // back as 42.
            set { m_year = value.ToString(); }
        }
        
        public string Make
        {
            get { return m_make; }
            set { m_make = value; }
        }
        public string Model
        {
            get { return m_model; }
            set { m_model = value; }
        }
        
        public string TestSensor
        {
            get { return m_testSensor; }
            set { m_testSensor = value; }
        }
        public string TestConditionResult
        {
            get { return m_testConditionResult; }
            set { m_testConditionResult = value; }
        }
    }

    /// <summary>
    /// Holds only static data and one static check; there is no instance state.
    /// </summary>
    public class MODISFileInfo
    {
        //Document Id length and Rtc length
        public static int DOC_ID_LENG = 16;            
        public static int RTC_ID_LENG = 4; 
    
        //MODIS File detail related data.
        public const int MODIS_INFO_HEADER_SIZE = 20;
        public const int MAX_ADDITIONAL_INFO_LENGTH = 2999;

        //File stamp value and mask of notation filed
        public static long MODIS_LSPI_FILE_STAMP = 0x534C444D;
        public static long NOTATION_FILED_NO_SELECTION = -999;

        //File Year base
        public static int MODISFiles_BaseYear = 1979;
        public static string YearOther = "Other";
        /// <summary>
        /// Index 0 is "Other", as in ListOfSensors; the entries from Citroën onward come after
        /// Volvo instead of being sorted into place, so positions follow array order, not
        /// alphabetical order.
        /// </summary>
        public static string[] ListOfMakes = new string[]
                                        {   "Other",
                                            "Acura",
                                            "AMC",
                                            "Audi",
                                            "BMW",
                                            "Buick",
                                            "Cadillac",
											"Chevrolet",
	                                        "Chrysler",
	                                        "Daewoo", 
	                                        "Daihatsu",
	                                        "Dodge",
	                                        "Eagle",
	                                        "Ford",
	                                        "Geo",
	                                        "GMC",
	                                        "Honda",
	                                        "Hummer",		                                        
	                                        "Hyundai",												
	                                        "Infiniti",
	                                        "Isuzu",
	                                        "Jaguar",
	                                        "Jeep",
	                                        "Kia",
	                                        "Land Rover",
	                                        "Lexus",
	                                        "Lincoln",
	                                        "Mazda",
	                                        "Mercedes-Benz",
	                                        "Mercury",
	                                        "Mitsubishi",
	                                        "Nissan",
	                                        "Oldsmobile",
	                                        "Peugeot",
	                                        "Plymouth",
	                                        "Pontiac",
	                                        "Porsche",
	                                        "Renault",
	                                        "Saab",
	                                        "Saturn",
	                                        "Subaru",
	                                        "Suzuki",
	                                        "Toyota",
	                                        "Volkswagen",
	                                        "Volvo",
                                            "Citroën",
                                            "Fiat",
                                            "Alfa",
                                            "Lancia",
                                            "MG", 
                                            "Rover",
                                            "Opel",
                                            "Vauxhall",
                                            "Seat",
                                            "Scion",                                            
    										"Mini",
    										"Skoda",
                                        };


        /// <summary>
        /// Starts with "Other" and then lists sensor and component names in alphabetical order
        /// through VSS.
        /// </summary>
        public static string[] ListOfSensors = new string[]
                                        { 	"Other",
                                            "ABS Wheel Sensor",
											"Actuator",
	                                        "Baro Sensor",
	                                        "CKP Sensor",
	                                        "CMP Sensor",
	                                        "Control Module",
	                                        "Distributor Pickup",
	                                        "Drive Motor",
	                                        "Driver",
	                                        "ECT Sensor",
	                                        "EGR System",
	                                        "EVAP System",
	                                        "Fuel Pressure",
	                                        "Fuel Pump",
	                                        "Ground",
	                                        "IAT Sensor",
	                                        "Idle Air Control",
	                                        "Idle Speed Control",
	                                        "Ignition Control",
	                                        "Ignition Primary",
	                                        "Ignition Secondary",
	                                        "Injectors",
	                                        "Knock Sensor",
                                            "MAF Sensor", 
                                            "MAP Sensor", 
                                            "MC Solenoid",
									        "O2 Sensor",
									        "Power",
									        "Pressure Sensor",
									        "Relay",
									        "Solenoid",
									        "Switch",
									        "Temp Sensor",
									        "TP Sensor",
									        "TP Switch",
                                            "VAF Sensor",
									        "VSS"
                                        };

        /// <summary>
        /// Only three values and no "Other" entry, unlike the make and sensor lists.
        /// </summary>
        public static string[] ListOfConditions = new string[] 
                                        {
                                            "Good",
                                            "Bad",
                                            "Unknown"
                                        };              

        /// <summary>
        /// Measures the converted byte array rather than the character count, so the result depends
        /// on the conversion in DortatroFileMgmt.
        /// </summary>
        public static bool IsValidHeaderString(string headerInfo)
        {
            // The limit applies to the converted bytes, not the character count, so 2999
            // characters can still fail if the conversion yields more than one byte for some of
            // them.
            byte[] byteData = DortatroFileMgmt.ConvertStringToByteArray(headerInfo);
            // A converted length of 2999 bytes passes and 3000 fails.
            return (byteData.Length <= MAX_ADDITIONAL_INFO_LENGTH)?true:false;
        }
    }
}
