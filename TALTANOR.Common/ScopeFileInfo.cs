/*
 * Holds a vehicle header (year, make, model and description) and converts it to and from a small
 * XML fragment: a Vehicle element with year, make and model attributes and a Description child.
 * DeSerialize expects the shape Serialize writes. The sensor and condition properties carry no
 * data here.
 */
using System;
using System.Xml;

namespace TALTANOR.Common
{
    public struct ScopeHeaderInfo : IHeaderInfo
    {
        private int m_year;
        private string m_make;
        private string m_model;
        private string m_description;
                
        public int Year
        {
            get { return m_year; }
            set { m_year = value; }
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
        public string Description
        {
            get { return m_description; }
            set { m_description = value; } 
        }
        
        /// <summary>
        /// Builds the elements under a temporary header element and returns its inner XML, so only
        /// the Vehicle element comes back. For example, year 5, make "A", model "B" and description
        /// "C" give &lt;Vehicle year="5" make="A"
        /// model="B"&gt;&lt;Description&gt;C&lt;/Description&gt;&lt;/Vehicle&gt;.
        /// </summary>
        internal string Serialize()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement header = doc.CreateElement("header");
            XmlElement vehicle = doc.CreateElement("Vehicle");

            XmlAttribute attributeYear = doc.CreateAttribute("year");
            XmlAttribute attributeMake = doc.CreateAttribute("make");
            XmlAttribute attributeModel = doc.CreateAttribute("model");
            XmlElement element = doc.CreateElement("Description");
            
            attributeYear.Value = m_year.ToString();
            attributeMake.Value = m_make;
            attributeModel.Value = m_model;
            vehicle.Attributes.Append(attributeYear);
            vehicle.Attributes.Append(attributeMake);
            vehicle.Attributes.Append(attributeModel);
            element.InnerText = m_description;
            vehicle.AppendChild(element);            
            header.AppendChild(vehicle);
            
            return header.InnerXml.ToString();
        }

        /// <summary>
        /// The first node must be the Vehicle element carrying year, make and model attributes,
        /// with Description as its first child; a missing attribute makes .Value throw
        /// NullReferenceException. A field is overwritten only by a parsable year or non-empty text
        /// and otherwise keeps its earlier value. As a struct method, it updates the variable it is
        /// called on.
        /// </summary>
        internal void DeSerialize(string headerXml)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver means no external resources are fetched while the fragment is
            // parsed.
            doc.XmlResolver = null;
            XmlElement header = doc.CreateElement("header");
            header.InnerXml = headerXml;
            XmlNode vehicle = header.FirstChild;
            XmlNode element = vehicle.FirstChild;           
            string year = vehicle.Attributes["year"].Value;
            int iYear;
            if (int.TryParse(year, out iYear))
            {
                m_year = iYear;
            }
            string make = vehicle.Attributes["make"].Value;
            if (!String.IsNullOrEmpty(make))
            {
                m_make = make;
            }
            string model = vehicle.Attributes["model"].Value;
            if (!String.IsNullOrEmpty(model))
            {
                m_model = model;
            }
            string description = element.InnerText;
            if (!String.IsNullOrEmpty(description))
            {
                m_description = description;
            }
        }


        /// <summary>
        /// Always returns empty text, and assignments are discarded; the same holds for
        /// TestConditionResult below.
        /// </summary>
        public string TestSensor
        {
            get { return String.Empty; }
            set { }
        }

        public string TestConditionResult
        {
            get { return String.Empty; }
            set { }
        }
    }

    public class ScopeFileInfo 
    {
        public const string HEADER_SEPERATOR = "@@";
    }
}
