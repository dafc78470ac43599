/*
 * Types that XmlSerializer maps to a VDoc document. The root carries platform, software, database,
 * date and vehicle identification as attributes, plus one VDocSection, which holds repeated
 * DataItems, each holding repeated Item name/value pairs.
 */
using System.Xml.Serialization;

namespace TALTANOR.Viewer.XMLCodesViewer
{
    [XmlRootAttribute("VDoc")]
    public class VDoc
    {
        [XmlAttribute]
        public string PlatformName;

        [XmlAttribute]
        public string PlatformSerialNumber;

        [XmlAttribute]
        public string SoftwareBundleNumber;

        [XmlAttribute]
        public string SoftwareBuildNumber;

        [XmlAttribute]
        public string VATDatabaseName;

        [XmlAttribute]
        public string DateCreated;

        [XmlAttribute]
        public string VehicleIdentificationNumber;

        [XmlElement]
        public VDocSection VDocSection;
    }

    public class VDocSection
    {
        [XmlAttribute]
        public string Name;

        /// <summary>
        /// With XmlElement on an array, each repeated child element maps straight into the array,
        /// with no wrapping element.
        /// </summary>
        [XmlElement]
        public DataItems[] DataItems;
    }

    public class DataItems
    {
        /// <summary>
        /// Lower-case field names are used as the XML attribute names as written, since
        /// XmlAttribute is given no name.
        /// </summary>
        [XmlAttribute]
        public string componentName;

        [XmlAttribute]
        public string attributeName;

        [XmlElement]
        public Item[] Item;
    }

    public class Item
    {
        [XmlAttribute]
        public string name;

        [XmlAttribute]
        public string value;
    }
}
