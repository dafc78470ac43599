/*
 * Builds display data items from an XML document whose root element is pids-collection. Load
 * parses the file with external resolution turned off, reads each element child of the collection
 * as one PID, and signals completion before returning DisplayData. For each PID the unit type, an
 * options list and the samples are collected. A PID whose samples carry decimals becomes a hybrid
 * item with one text per sample; any other PID becomes a plain item with its options. Sample
 * indexes from the collection's breakAtSamples attribute are gathered into BreaksInData.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using DortaTro.Scanner.DataDisplay;

namespace DortaTro.ScannerDataViewer.DataLoaders
{
    class PidsDataLoader : StaticDataLoader
    {
        /// <summary>
        /// Filled from breakAtSamples and only ever appended to, so it holds the indexes from every
        /// document loaded by this instance.
        /// </summary>
        private List<int> breaksInData = new List<int>();
        public List<int> BreaksInData
        {
            get
            {
                return breaksInData;
            }
        }

        public override StaticDisplayData Load(String fileName)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the document from fetching external DTDs or entities while it
            // loads.
            doc.XmlResolver = null;
            doc.Load(fileName);
			LoadFromXml(doc);
            NotifyLoadingComplete();
            return DisplayData;
        }

        /// <summary>
        /// Load the pids from an xml documents
        /// </summary>
        /// <param name="doc">XmlDocument object</param>
        void LoadFromXml(XmlDocument doc)
        {
            try
            {
                ReadPidsCollection(doc);
            }
            catch (Exception ex)
            {
                // OutOfMemoryException passes through unchanged. Every other failure, such as a
                // missing attribute or a badly formed number, is rethrown as an
                // ApplicationException with the original as its inner exception.
                if (ex is OutOfMemoryException)
                {
                    throw;
                }
                throw new ApplicationException("Unable to load Pids from XML", ex);
            }
        }

        #region Private methods
		/// <summary>
		/// Check the doc for a collection node, if found read the pids from this node
		/// </summary>
		private void ReadPidsCollection(XmlDocument doc)
		{
			// Only top-level element nodes named pids-collection are read; the XML declaration,
			// comments and roots with other names are ignored.
			foreach (XmlNode node in doc.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == "pids-collection")
				{
                    GetBreaksInData(node);

					foreach (XmlNode pidNode in node.ChildNodes)
					{
						// Whitespace and comment nodes between PIDs are skipped, and any element,
						// whatever its name, is read as a PID.
						if (pidNode.NodeType == XmlNodeType.Element)
						{
							ReadPidNode(pidNode);
						}
					}
				}
			}
		}

        private void GetBreaksInData(XmlNode node)
        {
            if (node.Attributes["breakAtSamples"] != null)
            {
                // For example, "3, x, -2, 10" splits into four parts. x fails to parse and becomes
                // -1, and the filter below drops it along with -2, leaving 3 and 10.
                string[] sampleIndexesAsStrings = node.Attributes["breakAtSamples"].Value.Split(',');
                int[] breakingSampleIndexes = Array.ConvertAll(sampleIndexesAsStrings, delegate(string breakText)
                {
                    int returnValue;
                    return int.TryParse(breakText.Trim(), out returnValue) ? returnValue : -1;
                } );

                breakingSampleIndexes = Array.FindAll(breakingSampleIndexes, delegate(int sample)
                {
                    return sample >= 0;
                } );

                foreach (int sampleLocation in breakingSampleIndexes)
                {
                    BreaksInData.Add(sampleLocation);
                }
            }
        }

		/// <summary>
		/// Read a single pid node from the xml
		/// </summary>
		private void ReadPidNode(XmlNode pidNode)
		{
			// name and index must both be present. A missing one throws NullReferenceException,
			// and int.Parse rejects an index that is not an integer; both failures reach the
			// wrapper in LoadFromXml.
			string name = pidNode.Attributes["name"].Value;
			int index = int.Parse(pidNode.Attributes["index"].Value);
			
			UnitType units = UnitType.None;
			SortedDictionary<int, string> optionsList = new SortedDictionary<int, string>();
			List<double> samples = new List<double>();
            List<string> hybridStrings = new List<string>();

            int decimalPlaces = 0;

            units = SetUnitType(pidNode);

			ReadChildNodes(pidNode, ref optionsList, samples, hybridStrings, ref decimalPlaces);

            string unitsString = SetUnitsString(units);

			// Zero decimals, as with whole-number samples or a PID whose options list came first,
			// gives a plain item with its options. Otherwise the samples are paired with their
			// texts as a hybrid item.
			if (decimalPlaces == 0)
			{
				PrepareDataItem(index, name, unitsString, samples.ToArray(), optionsList);
			}
            else
            {
                PrepareHybridDataItem(index, name, unitsString, samples.ToArray(), hybridStrings.ToArray(), decimalPlaces);
            }

			decimalPlaces = 0;
		}

		private UnitType SetUnitType(XmlNode pidNode)
		{
			UnitType units = UnitType.None;

			if (pidNode.Attributes.GetNamedItem("default-units") != null)
			{
				// Enum.Parse needs the attribute to match a UnitType member name; an unknown name
				// throws and ends the load.
				units = (UnitType)Enum.Parse(typeof(UnitType), pidNode.Attributes["default-units"].Value);
			}

			return units;
		}

		/// <summary>
		/// Read child nodes such as options and sample data
		/// </summary>
		private void ReadChildNodes(XmlNode pidNode, ref SortedDictionary<int, string> optionsList, List<double> samples, List<string> hybridStrings, ref int decimalPlaces)
		{
			// optionsList is passed by ref because an options-list element replaces the whole
			// dictionary.
			foreach (XmlNode node in pidNode.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element)
				{
					switch (node.Name)
					{
						case "options-list":
							optionsList = ReadOptionsList(node);
							break;
						case "sample":
							// XmlConvert parses the text in XML schema format, independent of the
							// current culture; an empty sample element has no FirstChild and
							// throws.
							double sample = XmlConvert.ToDouble(node.FirstChild.Value);
							samples.Add(sample);
							// Recalculated after every sample, so decimalPlaces ends as the
							// largest count over all samples.
							CalcDecimalPlaces(optionsList, samples, ref decimalPlaces);
							if(node.Attributes["stringValue"] != null)
							{
                                hybridStrings.Add(node.Attributes["stringValue"].Value);
                            }
                            else
                            {
                                // Without a stringValue attribute the sample's own text is used,
                                // formatted in the current culture.
                                hybridStrings.Add(sample.ToString());
                            }
							break;
						default:
							// Any element other than options-list or sample aborts the whole load.
							throw new ApplicationException("Unexpected node "+node.Name+" loading Pids XML");
					}
				}
			}
		}

        private string SetUnitsString(UnitType units)
        {
            string unitsString = String.Empty;

            // Set the units string to the correct value based on the units property just set.
            switch (units)
            {
                case UnitType.DegreesCentigrade:    
                    unitsString = "°C";                
                    break;

                case UnitType.DegreesFarenheit:     
                    unitsString = "°F";                 
                    break;

                case UnitType.SpeedKilometres:      
                    unitsString = "KPH";                
                    break;

                case UnitType.SpeedMiles:           
                    unitsString = "MPH";                
                    break;

                case UnitType.PressureKiloPascals:  
                    unitsString = "kPa";                
                    break;

                case UnitType.PressureInchesOfMercury:
                    unitsString = "\"Hg"; 
                    break;

                case UnitType.PressurePoundsPerSquareInch:     
                    unitsString = "PSI";                
                    break;
            }

            return unitsString;
        }

		/// <summary>
		/// Calculate the decimal places required by analysing the values in the samples parameter
		/// </summary>
		private void CalcDecimalPlaces(SortedDictionary<int, string> optionsList, List<double> samples, ref int decimalPlaces)
		{
			// Decimals are counted only while no options have been read, so samples that follow an
			// options-list element add nothing.
			if (optionsList.Count == 0)
			{
				decimalPlaces = CheckDecimalPlaces(samples[samples.Count - 1]) > decimalPlaces ? CheckDecimalPlaces(samples[samples.Count - 1]) : decimalPlaces;
			}
		}

		private SortedDictionary<int, string> ReadOptionsList(XmlNode optionsListNode)
		{
			SortedDictionary<int, string> optionsList = new SortedDictionary<int, string>();

			int index = 0;

			foreach (XmlNode node in optionsListNode.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == "option")
				{
					foreach (XmlNode optionChild in node.ChildNodes)
					{
                        if (optionChild.NodeType == XmlNodeType.Text)
                        {
                            // Options are numbered 0, 1, 2 in document order. Each text child
                            // counts separately, so an option whose text is split by a comment
                            // takes two indexes, and an empty option takes none.
                            optionsList.Add(index++, optionChild.Value);
                        }
					}
				}
			}

			return optionsList;
		}

		/// <summary>
		/// Calculates the decimal places of a double
		/// </summary>
		private int CheckDecimalPlaces(double inputNumber)
		{
			int decimals = 0;
			// Invariant culture keeps '.' as the separator. For example, 12.345 prints as
			// "12.345"; the point is at 2, so the count is 6 - 3 = 3. Whole numbers print without
			// a point and give 0.
			int decPoint = inputNumber.ToString(CultureInfo.InvariantCulture).IndexOf(".");

			if (decPoint > -1)
			{
				decPoint++;
				decimals = (inputNumber.ToString(CultureInfo.InvariantCulture).Length - decPoint);
			}

			return decimals;
		}
		#endregion
	}
}
