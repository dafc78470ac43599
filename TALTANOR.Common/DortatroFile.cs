using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace TALTANOR.Common
{
	/// <summary>
	/// Encapsulation of single Image, ScannerResults, MODIS, LSPI
	/// </summary>
	public class DortatroFile
	{
		#region fields
		/// <summary>
		/// "Unknown", "Labscope", "LSPIScope", "LabscopePreset", "LSPIPreset", "Image", "Scanner", "Codes"
		/// </summary>
		private DortatroFileType						_type;
		/// <summary>
		/// file has been modified since the last save
		/// </summary>
		private bool								_isDirty;
		/// <summary>
		/// file information of the disk
		/// </summary>
		private FileInfo							_fileInfo;
		/// <summary>
		/// labscope/lspi/preset has header
		/// </summary>
		private bool								_ContainsHeaderInfo; 

		/// <summary>
		/// This is the union of the per-type lists below. GetFileType and HasHeaderInfo use only
		/// the per-type lists.
		/// </summary>
		public static string[] FILE_EXTENSIONS_ALL = new string[] {".VSS", ".VSM", ".LSM", ".LSS", ".LSP", ".ISM", ".ISS", ".ISP", ".LCM", ".MMS", ".MMM", ".VSC", ".LSC", ".BMP", ".GIF", ".JPG", ".SPS", ".SPM", ".PIDS", ".SCM", ".SCP", ".SCS", ".MMP", ".XML"};
		public static string[] FILE_EXTENSIONS_SCOPE = new string[] {".VSM", ".VSS"};
		public static string[] FILE_EXTENSIONS_LSPI = new string[] {".LSM", ".LSS", ".LSP", ".ISM", ".ISS", ".ISP", ".MMS", ".MMM", ".MMP"};
		public static string[] FILE_EXTENSIONS_SCOPE_PRESET = new string[] {".VSC"};
		public static string[] FILE_EXTENSIONS_LSPI_PRESET = new string[] {".LSC"};
		public static string[] FILE_EXTENSIONS_IMAGE = new string[] {".BMP", ".GIF", ".JPG", ".SPS"};
		public static string[] FILE_EXTENSIONS_SCANNER_MODIS = new string[] {".SCM", ".SCP", ".SCS"};
		public static string[] FILE_EXTENSIONS_SCANNER = new string[] {".SPM", ".PIDS", ".LCM"};
		public static string[] FILE_EXTENSIONS_CODES = new string[] {".XML"};	
		#endregion

		#region constructor
		/// <summary>
		/// This throws FileNotFoundException for a missing path. An unrecognised extension gives
		/// DortatroFileType.Unknown.
		/// </summary>
		public DortatroFile(string path)
		{
			//validate the file info
			if(!File.Exists(path)) 
				throw new FileNotFoundException(@"File: """+path+@""" not found", path);

			//instantiate the file info 
			_fileInfo = new FileInfo(path);

			//get the file type based on the extention
			_type = GetFileType(_fileInfo.Extension);

			//determine if this file has a header
			_ContainsHeaderInfo = HasHeaderInfo(_fileInfo.Extension);

			//set default, not dirty
			_isDirty = false;
		}
		/// <summary>
		/// The given type is used as is. Header support is still decided by the extension.
		/// </summary>
		public DortatroFile(string path, DortatroFileType fileType)
		{
			//don't need to check extentions

			//validate the file info
			if(!File.Exists(path)) 
				throw new FileNotFoundException(@"File: """+path+@""" not found", path);

			//instantiate the file info 
			_fileInfo = new FileInfo(path);

			//set type
			_type = fileType;

			//determine if this file has a header
			_ContainsHeaderInfo = HasHeaderInfo(_fileInfo.Extension);

			//set default, not dirty
			_isDirty = false;
		}
		#endregion
		public string Name
		{
			get
			{
				//strip the extention
				int extIndex = _fileInfo.Name.LastIndexOf(_fileInfo.Extension);
				// The extension is cut at its last occurrence. For example, "run.VSM" gives "run".
				return _fileInfo.Name.Substring(0, extIndex);
			}
		}
		public string FullFileName
		{
			get
			{
				return _fileInfo.Name;
			}
		}
		public string FullPathName
		{
			get
			{
				return _fileInfo.FullName;
			}
		}
		public DortatroFileType Type
		{
			get
			{
				return _type;
			}
		}
		public bool IsDirty
		{
			get
			{
				return _isDirty;
			}
			set
			{
				_isDirty = value;
			}
		}
		public FileInfo FileInfo
		{
			get
			{
				return _fileInfo;
			}
			set
			{
				_fileInfo = value;
			}
		}
		public string FileExtension
		{
			get
			{
				// The extension is upper-cased and the dot dropped. For example, ".vsm" gives
				// "VSM". ContainsExtension adds the dot back and compares ignoring case.
				string ext = _fileInfo.Extension.ToUpper();
				return ext.TrimStart('.');
			}
		}
		/// <summary>
		/// labscope/lspi/preset has header
		/// </summary>
		public bool ContainsHeaderInfo
		{
			get
			{
				return _ContainsHeaderInfo;
			}
		}

		#region additional info

		/// <summary>
		/// get the TALTANOR_COMMENT from this file
		/// this is only applicable to LABSCOPE, LSPI, and SCANNERS but not pictures or codes
		/// </summary>
		public string GetAdditionalInfo()
		{ 
			string addlInfo = string.Empty;

			//get embedded settings file information
			if(ContainsExtension(FileExtension, FILE_EXTENSIONS_LSPI_PRESET))
			{
				addlInfo = GetMODISAdditionalInfo(false);
			}

			//get embedded data file inforamtion 
			if(ContainsExtension(FileExtension, FILE_EXTENSIONS_LSPI) || ContainsExtension(FileExtension, FILE_EXTENSIONS_SCANNER_MODIS))
			{
				addlInfo = GetMODISAdditionalInfo(true);
			}
			// The branches are exclusive because no extension appears in more than one of these
			// lists.
			if(ContainsExtension(FileExtension, FILE_EXTENSIONS_SCOPE) ||
				ContainsExtension(FileExtension, FILE_EXTENSIONS_SCOPE_PRESET))
			{
				addlInfo = GetScopeAdditionalInfo();
			}

			// This is empty for images, codes and the non-MODIS scanner files.
			return addlInfo;
		}

		/// <summary>
		/// this is only applicable to LABSCOPE, LSPI, and SCANNERS but not pictures or codes
		/// </summary>
		public bool SetAdditionalInfo(string additionalInfo)
		{
			bool retVal = true;

			//LSPI PRESET
			if(ContainsExtension(FileExtension, FILE_EXTENSIONS_LSPI_PRESET))
			{
				retVal = SetMODISAdditionalInfo(additionalInfo, false);
			}

			//LSPI DATA and SCANNER
			if(ContainsExtension(FileExtension, FILE_EXTENSIONS_LSPI) || ContainsExtension(FileExtension, FILE_EXTENSIONS_SCANNER_MODIS))
			{
				retVal = SetMODISAdditionalInfo(additionalInfo, true);
			}

			//LABSCOPE DATA AND PRESET
			if(ContainsExtension(FileExtension, FILE_EXTENSIONS_SCOPE) ||
				ContainsExtension(FileExtension, FILE_EXTENSIONS_SCOPE_PRESET))
			{
				retVal = SetScopeAdditionalInfo(additionalInfo);
			}

			// This stays true for extensions with no comment to set.
			return retVal;
		}
		#region MODIS
		/// <param name="bIsDataFile">false=preset; true=data file</param>
		private string GetMODISAdditionalInfo(bool bIsDataFile)
		{
			// The header structs are never filled from the file. They are only used for
			// Marshal.SizeOf, to get the number of bytes to skip.
			MODISDATEFILEHEADER ModisFileHeader;
			ModisFileHeader = new MODISDATEFILEHEADER();
			
			MODISCNFGFILEHEADER	ModisPresetHeader;
			ModisPresetHeader = new MODISCNFGFILEHEADER();

			FileStream hFile = null;
			string TALTANOR_COMMENT = string.Empty;
			try
			{
				//0 = no additional information
				ModisFileHeader.dwStamp = 0;
				ModisFileHeader.yearIdx = ModisFileHeader.makerIdx = ModisFileHeader.testAreaIdx = ModisFileHeader.testResultIdx = 0;

				if(this.FileInfo.Exists == false )
					throw(new FileNotFoundException("File not found", this.FullPathName));

				hFile = this.FileInfo.Open(FileMode.Open, FileAccess.Read);
				if(hFile == Stream.Null)
					throw(new Exception("Unable to open file stream for read"));

				int iFileHeaderSize = 0;

				//data files containe "data file header", MODISFILEHEADER, and "preset header", MODISCNFGFILEHEADER
				if (bIsDataFile)
					iFileHeaderSize = Marshal.SizeOf(ModisFileHeader);
				else
					iFileHeaderSize = Marshal.SizeOf(ModisPresetHeader); //preset only contain  "preset header" not ordinary data file!!!!!!!!


				byte[] buf = new byte[3000]; 

				// The comment block sits directly after the header, so skip the data-file header
				// or the preset header, depending on which kind of file this is.
				hFile.Position += iFileHeaderSize;

				int iReadBytes = hFile.Read(buf, 0, 3000);
				
				// The comment is a fixed 3000-byte block. A file with fewer bytes after the header
				// is reported as an error, and the empty string is returned.
				if(iReadBytes != 3000)
					throw(new Exception("Incorrect number of bytes read ["+iReadBytes+"]! File: "+this.FullFileName));

				// The whole block is converted, including any zero padding left by
				// SetMODISAdditionalInfo.
				TALTANOR_COMMENT = DortatroFileMgmt.ConvertByteArrayToString(buf);
			}
			catch (Exception ex)
			{
				// Errors are shown to the user here and not rethrown, so callers only ever see a
				// string back, which may be empty.
				MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if(hFile != null)
				{
					hFile.Close();
					hFile.Dispose();
				}
			}

			return TALTANOR_COMMENT;
		}

		/// <param name="bIsDataFile">false=preset; true=data file</param>
		private bool SetMODISAdditionalInfo(string additionalInfoString, bool bIsDataFile)
		{
			MODISDATEFILEHEADER ModisFileHeader;
			ModisFileHeader = new MODISDATEFILEHEADER();

			MODISCNFGFILEHEADER ModisPresetHeader;
			ModisPresetHeader = new MODISCNFGFILEHEADER();

			FileStream hFile = null;
			try
			{
				if(this.FileInfo.Exists == false )
					return false;

				//0 = no additional information
				ModisFileHeader.dwStamp = 0;
				ModisFileHeader.yearIdx = ModisFileHeader.makerIdx = ModisFileHeader.testAreaIdx = ModisFileHeader.testResultIdx = 0;

				//Prepare for any failure
				string backupFileStr = this.FileInfo.FullName + ".bak";
				// A copy is taken before the file is touched. The same ".bak" name is overwritten
				// on every save.
				File.Copy(this.FileInfo.FullName, backupFileStr, true); /* Save backup */

				// This clears attributes such as read-only before the file is opened for
				// read/write.
				this.FileInfo.Attributes = FileAttributes.Normal;

				hFile = this.FileInfo.Open(FileMode.Open, FileAccess.ReadWrite);
				if(hFile == Stream.Null)
					return false;

				byte[] buf = new byte[3000];
				// The buffer starts zero-filled, so a short comment is padded with zeros up to the
				// 3000 bytes written.
				buf.Initialize();

				byte[] LSPI_COMMENT = DortatroFileMgmt.ConvertStringToByteArray(additionalInfoString); 

				// A comment that encodes to more than 3000 bytes is refused and nothing is
				// written. The backup has already been made by this point.
				if (LSPI_COMMENT.Length > buf.Length)
					return false;

				LSPI_COMMENT.CopyTo(buf, 0); 

				int iFileHeaderSize = 0;

				if (bIsDataFile)
					iFileHeaderSize = Marshal.SizeOf(ModisFileHeader);
				else
					iFileHeaderSize = Marshal.SizeOf(ModisPresetHeader); //preset only contain  "preset header" not ordinary data file!!!!!!!!

				// Only the 3000-byte comment block after the header is overwritten. The header and
				// all other bytes stay untouched.
				hFile.Position += iFileHeaderSize;
				hFile.Write(buf, 0, 3000);
				_isDirty = false;	//save is complete
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(hFile != null)
				{
					hFile.Close();
					hFile.Dispose();
				}
			}

			return true;
		}
		#endregion

		#region LABSCOPE
		private string GetScopeAdditionalInfo()
		{
			return ReadScopeHeader().Description;
		}
		private bool SetScopeAdditionalInfo(string additionalInfo)
		{
			//this is a bit ugly but it works
			ScopeHeaderInfo hi = ReadScopeHeader();
			hi.Description = additionalInfo; //write the new
			if(!WriteScopeHeader(hi))
				return false;
			_isDirty = false;	//save is complete

			return true;
		}

		#endregion
		#endregion

		/// <summary>
		/// HEADER INFO -- only supported for LABSCOPE, LSPI presets, LSPI, and SCANNER based files.
		/// </summary>
		public IHeaderInfo GetHeaderInfo()
		{ 
			IHeaderInfo hi = null;

			//LSPI PRESET, LSPI, SCANNER
			if(ContainsExtension(FileExtension, FILE_EXTENSIONS_LSPI_PRESET) ||
				ContainsExtension(FileExtension, FILE_EXTENSIONS_LSPI) ||
				ContainsExtension(FileExtension, FILE_EXTENSIONS_SCANNER_MODIS))
			{
				// Scope checks come after this one. The extension lists are disjoint, so at most
				// one branch runs.
				hi = GetModisHeaderInfo();
			}
			//LABSCOPE
			if(ContainsExtension(FileExtension, FILE_EXTENSIONS_SCOPE) ||
				ContainsExtension(FileExtension, FILE_EXTENSIONS_SCOPE_PRESET))
			{
				hi = GetScopeHeaderInfo();
			}

			// This is null for images, codes and the other scanner extensions.
			return hi;
		}

		/// <summary>
		/// HEADER INFO -- only supported for LABSCOPE, LSPI presets, LSPI, and SCANNER based files.
		/// </summary>
		public bool SetHeaderInfo(int year, string make, string model, string testSensor, string testConditionResult)
		{
			bool retVal = false;

			//LSPI PRESET, LSPI, SCANNER
			if(ContainsExtension(FileExtension, FILE_EXTENSIONS_LSPI_PRESET) ||
				ContainsExtension(FileExtension, FILE_EXTENSIONS_LSPI) ||
				ContainsExtension(FileExtension, FILE_EXTENSIONS_SCANNER_MODIS))
			{
				ModisHeaderInfo hi = new ModisHeaderInfo();

				hi.Year = year < 0 ? string.Empty : year.ToString();
				hi.Make = make;
				hi.Model = model;
				hi.TestSensor = testSensor;
				hi.TestConditionResult = testConditionResult;
				// Each name is stored as its index in the MODISFileInfo lists, and the year as an
				// offset from MODISFiles_BaseYear.
				retVal = SetModisHeaderInfo(hi);
			}
			//LABSCOPE
			if(ContainsExtension(FileExtension, FILE_EXTENSIONS_SCOPE) ||
				ContainsExtension(FileExtension, FILE_EXTENSIONS_SCOPE_PRESET))
			{
				// Scope files keep the header as serialized text, so the values are stored as
				// given and not looked up in any list. The stored description is kept.
				ScopeHeaderInfo hi = ReadScopeHeader();

				//to support a s many MAKE, MODEL, etc as possible the header will store the data as strings only
				hi.Year = year;
				hi.Make = make;
				hi.Model = model;
				hi.TestSensor = testSensor;
				hi.TestConditionResult = testConditionResult;

				retVal = SetScopeHeaderInfo(hi);
			}
			// This stays false for extensions with no header support.
			return retVal;
		}
		#region MODIS file handlers
		//this represents a datafile, so the MODISFILEHEADER and CONFIG header, and unique stamp should be checked
		//if not a valid datafile, the function will return an initialized structure (init dummy)
		private ModisHeaderInfo GetModisHeaderInfo()
		{
			ModisHeaderInfo retVal = new ModisHeaderInfo();

			MODISDATEFILEHEADER ModisFileHeader;
			ModisFileHeader = new MODISDATEFILEHEADER();

			FileStream hFile = null;
			try
			{
				ModisFileHeader.dwStamp = 0;
				ModisFileHeader.yearIdx = ModisFileHeader.makerIdx = ModisFileHeader.testAreaIdx = ModisFileHeader.testResultIdx = 0;

				if(this.FileInfo.Exists == false )
					throw(new FileNotFoundException("File not found", this.FullPathName));

				hFile = this.FileInfo.Open(FileMode.Open, FileAccess.Read);
				if(hFile == Stream.Null)
					throw(new Exception("Unable to open file stream for read"));

				int ilenFileHeader = Marshal.SizeOf(ModisFileHeader);
				byte[] buf = new byte[MODISFileInfo.MODIS_INFO_HEADER_SIZE]; //DataFileHeader + Header length
				// The five header fields are read as 4-byte little-endian values in this order:
				// stamp, year, make, test area, test result.
				int lRet = hFile.Read(buf, 0, MODISFileInfo.MODIS_INFO_HEADER_SIZE);
				// If the file is shorter than the header, the catch below returns an empty
				// ModisHeaderInfo without telling the user.
				if(lRet != ilenFileHeader)
					throw(new Exception("Incorrect number of bytes read ["+lRet+"]! File: "+this.FullFileName));

				int n1, n2, n3, n4;

				n4 = 0;
				n1 = buf[0];
				n2 = buf[1] << 8;
				n3 = buf[2] << 16;
				n4 = buf[3] << 24;
				// Little-endian assembly. For example, bytes 01 00 00 00 give 1.
				ModisFileHeader.dwStamp = Convert.ToUInt32(n1 + n2 + n3 + n4);
				Debug.Assert(ModisFileHeader.dwStamp == MODISFileInfo.MODIS_LSPI_FILE_STAMP, "Stamp does not match!");

				n1 = buf[4];
				n2 = buf[5] << 8;
				n3 = buf[6] << 16;
				n4 = buf[7] << 24;
				ModisFileHeader.yearIdx = Convert.ToInt32(n1 + n2 + n3 + n4);
				
				n1 = buf[8];
				n2 = buf[9] << 8;
				n3 = buf[10] << 16;
				n4 = buf[11] << 24;
				ModisFileHeader.makerIdx = Convert.ToInt32(n1 + n2 + n3 + n4);
				
				n1 = buf[12];
				n2 = buf[13] << 8;
				n3 = buf[14] << 16;
				n4 = buf[15] << 24;
				ModisFileHeader.testAreaIdx = Convert.ToInt32(n1 + n2 + n3 + n4);
				
				n1 = buf[16];
				n2 = buf[17] << 8;
				n3 = buf[18] << 16;
				n4 = buf[19] << 24;
				ModisFileHeader.testResultIdx = Convert.ToInt32(n1 + n2 + n3 + n4);

				//year - validate the read data
				if(ModisFileHeader.yearIdx != MODISFileInfo.NOTATION_FILED_NO_SELECTION)
				{
					// A stored index from 1 up to, but not including, the current year value
					// becomes MODISFiles_BaseYear plus the index. For example, index 7 gives base
					// year + 7.
					if(ModisFileHeader.yearIdx > 0 &&
						ModisFileHeader.yearIdx < DateTime.Now.Year) 
					{
                        retVal.Year = Convert.ToString(MODISFileInfo.MODISFiles_BaseYear + ModisFileHeader.yearIdx);
					}
					else
					{
						// An index of 0 means the "other" year choice.
						if(ModisFileHeader.yearIdx == 0)
                            retVal.Year = MODISFileInfo.YearOther;
						else
                            retVal.Year = Convert.ToString(MODISFileInfo.NOTATION_FILED_NO_SELECTION);
					}
				}

				//make - validate the read data
				if(ModisFileHeader.makerIdx != MODISFileInfo.NOTATION_FILED_NO_SELECTION)
				{
					// Out-of-range indexes are not used to index the list. The field gets the
					// no-selection value as text instead.
					if(ModisFileHeader.makerIdx >=0 && 
						ModisFileHeader.makerIdx < MODISFileInfo.ListOfMakes.Length)
                        retVal.Make = MODISFileInfo.ListOfMakes[ModisFileHeader.makerIdx];
					else
                        retVal.Make = Convert.ToString(MODISFileInfo.NOTATION_FILED_NO_SELECTION);
				}

				//test area - validate the read data
				if(ModisFileHeader.testAreaIdx != MODISFileInfo.NOTATION_FILED_NO_SELECTION)
				{
					if(ModisFileHeader.testAreaIdx >=0 && 
						ModisFileHeader.testAreaIdx < MODISFileInfo.ListOfSensors.Length)
                        retVal.TestSensor = MODISFileInfo.ListOfSensors[ModisFileHeader.testAreaIdx];
					else
                        retVal.TestSensor = Convert.ToString(MODISFileInfo.NOTATION_FILED_NO_SELECTION);
				}

				//test results - validate the read data
				if(ModisFileHeader.testResultIdx != MODISFileInfo.NOTATION_FILED_NO_SELECTION)
				{
					if(ModisFileHeader.testResultIdx >=0 && 
						ModisFileHeader.testResultIdx < MODISFileInfo.ListOfConditions.Length)
                        retVal.TestConditionResult = MODISFileInfo.ListOfConditions[ModisFileHeader.testResultIdx];
					else
                        retVal.TestConditionResult = Convert.ToString(MODISFileInfo.NOTATION_FILED_NO_SELECTION);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if(hFile != null)
					hFile.Close();
			}
			// Fields whose stored value is the no-selection marker are left at their
			// ModisHeaderInfo defaults.
			return retVal;
		}
		private bool SetModisHeaderInfo(ModisHeaderInfo headerInfo)
		{
			MODISDATEFILEHEADER ModisFileHeader;
			ModisFileHeader = new MODISDATEFILEHEADER();

			FileStream hFile = null;
			try
			{
				if(this.FileInfo.Exists == false )
				{
					return false;
				}

				this.FileInfo.Attributes = FileAttributes.Normal;
				ModisFileHeader.dwStamp = 0;
				ModisFileHeader.yearIdx = ModisFileHeader.makerIdx = ModisFileHeader.testAreaIdx = ModisFileHeader.testResultIdx = 0;

				hFile = this.FileInfo.Open(FileMode.Open, FileAccess.ReadWrite);
				int ilenFileHeader = Marshal.SizeOf(ModisFileHeader);
				byte[] readBuf = new byte[MODISFileInfo.MODIS_INFO_HEADER_SIZE]; //DataFileHeader + Header length
				int lRet = hFile.Read(readBuf, 0, MODISFileInfo.MODIS_INFO_HEADER_SIZE);
				if(lRet != ilenFileHeader)
					return false;

				int n1, n2, n3, n4;

				n4 = 0;
				n1 = readBuf[0];
				n2 = readBuf[1] << 8;
				n3 = readBuf[2] << 16;
				n4 = readBuf[3] << 24;
				ModisFileHeader.dwStamp = Convert.ToUInt32(n1 + n2 + n3 + n4);
				Debug.Assert(ModisFileHeader.dwStamp == MODISFileInfo.MODIS_LSPI_FILE_STAMP, "Stamp is not empty!");

				byte[] bufNewHeader = new byte[MODISFileInfo.MODIS_INFO_HEADER_SIZE]; //DataFileHeader + Header length
				int i;
				// The existing stamp bytes are copied unchanged, so only the four value fields are
				// rewritten.
				for (i=0; i < 4; i++)
					bufNewHeader[i] = readBuf[i];

				int pos;

				//year - validate the read data
				if(headerInfo.Year == string.Empty)
				{
					bufNewHeader[4] = 25;
					bufNewHeader[5] = 252;
					bufNewHeader[6] = bufNewHeader[7] = 255;
				}
				else if(headerInfo.Year == MODISFileInfo.YearOther)
				{
					bufNewHeader[4] = bufNewHeader[5] = bufNewHeader[6] = bufNewHeader[7] = 0;
				}
				else
				{
                    // Only the low byte holds the year offset. For example, base year + 7 is
                    // stored as 07 00 00 00, so the offset must fit in one byte.
                    bufNewHeader[4] = (byte)(Convert.ToInt32(headerInfo.Year) - MODISFileInfo.MODISFiles_BaseYear);
					bufNewHeader[5] = bufNewHeader[6] = bufNewHeader[7] = 0;
				}

				//maker - validate the read data
				if(headerInfo.Make == string.Empty)
				{
					bufNewHeader[8] = 25;
					bufNewHeader[9] = 252;
					bufNewHeader[10] = bufNewHeader[11] = 255;
				}
				else
				{
					bufNewHeader[9] = bufNewHeader[10] = bufNewHeader[11] = 0;
					ArrayList	makes = new ArrayList(MODISFileInfo.ListOfMakes);
					// The stored value is the position of the name in ListOfMakes, written to the
					// low byte only. Read-back depends on the same list order.
					pos = makes.IndexOf( headerInfo.Make );
					bufNewHeader[8] = (byte)Convert.ToInt32(pos);
				}

				//surface - validate the read data
				if(headerInfo.TestSensor == string.Empty)
				{
					bufNewHeader[12] = 25;
					bufNewHeader[13] = 252;
					bufNewHeader[14] = bufNewHeader[15] = 255;
				}
				else
				{
					bufNewHeader[13] = bufNewHeader[14] = bufNewHeader[15] = 0;
					ArrayList	sensors = new ArrayList(MODISFileInfo.ListOfSensors);
					// The position in ListOfSensors is used as the test-area index.
					pos = sensors.IndexOf( headerInfo.TestSensor );
					bufNewHeader[12] = (byte)Convert.ToInt32(pos);
				}

				//conditions - validate the read data
				if(headerInfo.TestConditionResult == string.Empty)
				{
					bufNewHeader[16] = 25;
					bufNewHeader[17] = 252;
					bufNewHeader[18] = bufNewHeader[19] = 255;
				}
				else
				{
					bufNewHeader[17] = bufNewHeader[18] = bufNewHeader[19] = 0;
					ArrayList	conditions = new ArrayList(MODISFileInfo.ListOfConditions);
					// The position in ListOfConditions is used as the test-result index.
					pos = conditions.IndexOf( headerInfo.TestConditionResult );
					bufNewHeader[16] = (byte)Convert.ToInt32(pos);
				}

				// This rewinds over the 20 bytes just read so the new header replaces them in
				// place. Nothing after the header is touched.
				hFile.Position = 0;
				hFile.Write(bufNewHeader, 0, MODISFileInfo.MODIS_INFO_HEADER_SIZE);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(hFile != null)
				{
					hFile.Close();
					hFile.Dispose();
				}
			}

			return true;
		}
		#endregion

		#region Scope file handlers
		private ScopeHeaderInfo ReadScopeHeader()
		{
			ScopeHeaderInfo retVal = new ScopeHeaderInfo();

			FileStream hFile = null;
			try
			{
				hFile = this.FileInfo.Open(FileMode.Open, FileAccess.Read);
				if(hFile == Stream.Null)
					throw(new IOException("Unable to open file stream for read"));

				byte[] buf = new Byte[hFile.Length];
				hFile.Read(buf, 0, buf.Length);

				Encoding enc = new ASCIIEncoding();
				string str = enc.GetString(buf);

				// A scope file is an ASCII XML header followed by "@@" and the data. Only the part
				// before "@@" is deserialized. If "@@" is missing, the catch below returns an
				// empty ScopeHeaderInfo.
				string XmlScopeHeader = str.Substring(0, str.IndexOf(ScopeFileInfo.HEADER_SEPERATOR)); //remove the "@@" and the leading string

				retVal.DeSerialize(XmlScopeHeader);
			}
			catch
			{
			}
			finally
			{
				if(hFile != null)
				{
					hFile.Close();
					hFile.Dispose();
				}
			}
			return retVal;
		}
		private bool WriteScopeHeader(ScopeHeaderInfo scopeHeaderInfo)
		{
			FileStream hFile = null;
			try
			{
				hFile = this.FileInfo.Open(FileMode.Open, FileAccess.ReadWrite);
				if(hFile == Stream.Null)
					throw(new IOException("Unable to open file stream for read"));

				byte[] buf = new Byte[hFile.Length];
				hFile.Read(buf, 0, buf.Length);

				Encoding enc = new ASCIIEncoding();

				string str = enc.GetString(buf);
				// The "@@" marker and everything after it are kept as the data section.
				int hdrLen = str.IndexOf(ScopeFileInfo.HEADER_SEPERATOR);

				//serialize header info
				string stringXmlScopeHeader = scopeHeaderInfo.Serialize();

				//get the length of the data after the header
				int dataLen = buf.Length - hdrLen;

				//copy the data into temporary storage
				byte[] tempbuf = new byte[dataLen];
				Array.Copy(buf, hdrLen, tempbuf, 0, dataLen);

				//create new buffer for new header
				byte[] newHdrBuf = enc.GetBytes(stringXmlScopeHeader);

				//allocate final size for overwite
				int overWriteBufLen = newHdrBuf.Length + dataLen;
				byte[] overWritebuf = new byte[overWriteBufLen]; 
				Array.Copy(newHdrBuf, 0, overWritebuf, 0, newHdrBuf.Length);
				Array.Copy(tempbuf, 0, overWritebuf, newHdrBuf.Length, tempbuf.Length);

				hFile.Seek(0, SeekOrigin.Begin);
				// The length is set explicitly because a shorter new header would otherwise leave
				// stale bytes at the end of the file.
				hFile.SetLength(overWritebuf.LongLength);
				hFile.Write(overWritebuf, 0, overWritebuf.Length);

				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				if(hFile != null)
				{
					hFile.Close();
					hFile.Dispose();
				}
			}
		}

		private ScopeHeaderInfo GetScopeHeaderInfo()
		{
			return ReadScopeHeader();
		}

		/// <summary>
		/// Additional Info -- support a s many MAKE, MODEL, etc as possible, the header will store the info as strings
		/// </summary>
		private bool SetScopeHeaderInfo(ScopeHeaderInfo headerInfo)
		{
			return WriteScopeHeader(headerInfo);
		}
		#endregion

		#region misc
		static private DortatroFileType GetFileType(string extension)
		{
			DortatroFileType fileType = DortatroFileType.Unknown;
			// Later matches override earlier ones. Both scanner lists map to Scanner, and the
			// other lists share no extension.
			if(ContainsExtension(extension, FILE_EXTENSIONS_SCOPE))
				fileType = DortatroFileType.Labscope;
			if(ContainsExtension(extension, FILE_EXTENSIONS_LSPI))
				fileType = DortatroFileType.LSPIScope;
			if(ContainsExtension(extension, FILE_EXTENSIONS_SCOPE_PRESET))
				fileType = DortatroFileType.LabscopePreset;
			if(ContainsExtension(extension, FILE_EXTENSIONS_LSPI_PRESET))
				fileType = DortatroFileType.LSPIPreset;
			if(ContainsExtension(extension, FILE_EXTENSIONS_IMAGE))
				fileType = DortatroFileType.Image;
			if(ContainsExtension(extension, FILE_EXTENSIONS_SCANNER))
				fileType = DortatroFileType.Scanner;
			if(ContainsExtension(extension, FILE_EXTENSIONS_SCANNER_MODIS))
				fileType = DortatroFileType.Scanner;
			if(ContainsExtension(extension, FILE_EXTENSIONS_CODES))
				fileType = DortatroFileType.Codes;

            return fileType;
		}
		/// <summary>
		/// Images, codes and the SPM/PIDS/LCM scanner files have no embedded header.
		/// </summary>
		static private bool HasHeaderInfo(string extension)
		{
			//only these extention types have header information
			if(ContainsExtension(extension, FILE_EXTENSIONS_LSPI))
				return true;
			if(ContainsExtension(extension, FILE_EXTENSIONS_LSPI_PRESET))
				return true;
			if(ContainsExtension(extension, FILE_EXTENSIONS_SCANNER_MODIS))
				return true;
			if(ContainsExtension(extension, FILE_EXTENSIONS_SCOPE))
				return true;
			if(ContainsExtension(extension, FILE_EXTENSIONS_SCOPE_PRESET))
				return true;
			return false;
		}
		static private bool ContainsExtension(string extension, string[] extensions)
		{
			//make sure ext is well formed  
			if(extension.StartsWith(".") == false)
				extension = extension.Insert(0, ".");

			//walk the array returning true if match
			foreach(string ext in extensions)
				if(string.Compare(ext, extension, true) == 0)
					return true;

			return false;
		}
		#endregion
	}
}
