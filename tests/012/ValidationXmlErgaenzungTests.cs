/*
 * Exercises ValidationXmlErgaenzung.LoadXElement with the code "58" and a year, checking the
 * returned error code and the XML text passed back by ref. Every call goes through Load, which
 * first proves that the setup registry values are absent, so each case is decided before any
 * database lookup. The cases are an answer without errors, null input, a year that is not a
 * number, a rule error that cannot be resolved, and malformed XML.
 */
using System.Xml;
using System.Xml.Linq;
using Common.Business.Global.Elster.ValidationXmlErgaenzung;
using Microsoft.Win32;
using Xunit;

namespace Dorrinex.Tests.P012
{
    /// <summary>
    /// LoadXElement ohne die Jahresdokumentation: der Registry-Schlüssel bleibt ungesetzt, so
    /// erreicht kein Test die OleDb-Abfrage (unter Mono nicht lauffähig).
    /// </summary>
    public class ValidationXmlErgaenzungTests
    {
        private const string Ns = "http://www.elster.de/EricXML/1.1/EricBearbeiteVorgang";

        /// <summary>
        /// Both paths, the 32-bit view under Wow6432Node and the native one, must lack ZMISPATH and
        /// ZMIS. On a machine where they are set, the test fails here instead of reaching the
        /// lookup.
        /// </summary>
        private static int Load(string version, ref string xml)
        {
            foreach (var key in new[] { @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\DORRINEX\setup\Destinations", @"HKEY_LOCAL_MACHINE\SOFTWARE\DORRINEX\setup\Destinations" })
            {
                Assert.Null(Registry.GetValue(key, "ZMISPATH", null));
                Assert.Null(Registry.GetValue(key, "ZMIS", null));
            }
            return new ValidationXmlErgaenzung().LoadXElement("58", version, ref xml);
        }

        [Theory]
        [InlineData("<?xml version='1.0' encoding='utf-8'?><EricBearbeiteVorgang xmlns='" + Ns + "'><Erfolg /></EricBearbeiteVorgang>")]
        public void OhneFehler_KommtMitCodeNeuGeschriebenZurueck(string input)
        {
            var xml = input;
            Assert.Equal((int)Enums.ErrorCodes.SUCCESSFULLADDED, Load("2019", ref xml));
            // The text comes back serialized anew with a utf-16 declaration, while the next assert
            // proves the element content unchanged.
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-16\"?>", xml);
            Assert.True(XNode.DeepEquals(XDocument.Parse(input).Root, XDocument.Parse(xml).Root));
        }

        [Fact]
        public void PruefungenVorDerAbfrage()
        {
            string xml = null;
            Assert.Equal((int)Enums.ErrorCodes.XMLNOTFOUND, Load("2019", ref xml));
            xml = "<EricBearbeiteVorgang xmlns='" + Ns + "' />";
            Assert.Equal((int)Enums.ErrorCodes.YEARISNOTINPERIOD, Load("20l9", ref xml));

            xml = "<EricBearbeiteVorgang><FehlerRegelpruefung><Feldidentifikator>E1</Feldidentifikator><RegelName>R</RegelName>"
                + "<FachlicheFehlerId>1</FachlicheFehlerId></FehlerRegelpruefung></EricBearbeiteVorgang>";
            var ohneJahresdokumentation = xml;
            Assert.Equal((int)Enums.ErrorCodes.IDNOTFOUND, Load("2019", ref xml));
            // Without a match, the text passed by ref stays exactly as given.
            Assert.Equal(ohneJahresdokumentation, xml);

            xml = "<EricBearbeiteVorgang><FehlerRegelpruefung></EricBearbeiteVorgang>";
            // Malformed input escapes as XmlException instead of becoming an error code.
            Assert.Throws<XmlException>(() => Load("2019", ref xml));
        }
    }
}
