/*
 * Deserialises a small inline codes document with XmlSerializer and checks that it maps onto VDoc.
 * The root attributes become properties, and each DataItems element becomes one array entry in
 * document order.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using TALTANOR.Viewer.XMLCodesViewer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The viewer itself is WPF and cannot run under Mono; this covers only the VDoc mapping its
    /// loader deserialises with.
    /// </summary>
    public class XMLCodesViewerTests
    {
        [Fact]
        public void VDocReadsVehicleInfoTitlesAndCodes()
        {
            // The three DataItems groups come in a fixed order: vehicle info, then the title and
            // info bars, then the fault codes. The asserts below index into them in that order.
            const string codesFile =
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                "<VDoc SoftwareBuildNumber=\"10.2.0.17 EN\" VehicleIdentificationNumber=\"1ABCD23E45F000001\">" +
                "<VDocSection Name=\"Codes\">" +
                "<DataItems componentName=\"Vehicle\"><Item name=\"Year\" value=\"2014\" /></DataItems>" +
                "<DataItems><Item name=\"TitleBar\" value=\"Codes Report\" /><Item name=\"InfoBar\" value=\"Engine\" /></DataItems>" +
                "<DataItems><Item name=\"P0171\" value=\"System Too Lean\" /><Item name=\"P0300\" value=\"Misfire\" /></DataItems>" +
                "</VDocSection></VDoc>";

            // Because XmlResolver is null, anything a DTD points to outside this string is not
            // resolved.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
            VDoc vDoc;
            using (XmlReader reader = XmlReader.Create(new StringReader(codesFile), settings))
            {
                vDoc = (VDoc)new XmlSerializer(typeof(VDoc)).Deserialize(reader);
            }

            Assert.Equal("1ABCD23E45F000001", vDoc.VehicleIdentificationNumber);
            Assert.Equal("10.2.0.17 EN", vDoc.SoftwareBuildNumber);
            // The second and third groups have no componentName attribute, yet they still count as
            // entries.
            Assert.Equal(3, vDoc.VDocSection.DataItems.Length);
            Assert.Equal("Vehicle", vDoc.VDocSection.DataItems[0].componentName);
            Assert.Equal("2014", vDoc.VDocSection.DataItems[0].Item[0].value);
            Assert.Equal("TitleBar", vDoc.VDocSection.DataItems[1].Item[0].name);
            Assert.Equal("Engine", vDoc.VDocSection.DataItems[1].Item[1].value);
            // Projecting each Item to its name checks both codes and their order in one assert.
            Assert.Equal(new[] { "P0171", "P0300" }, System.Array.ConvertAll(vDoc.VDocSection.DataItems[2].Item, i => i.name));
        }
    }
}
