using System;
using System.IO;

namespace Common.Business.Global.Elster.ValidationXmlErgaenzung.Beispiel
{
    /// <summary>
    /// Beispiel: ElsterValidierung.exe &lt;ufa&gt; &lt;version&gt; &lt;Validierungs-XML&gt;. Ergänzt das
    /// Prüfergebnis mit LoadXElement und gibt Rückgabewert und XML aus. Ohne gesetzten
    /// Registry-Schlüssel DORRINEX\setup\Destinations wird keine Jahresdokumentation gelesen.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string xml = File.ReadAllText(args[2]);
            int rc = new ValidationXmlErgaenzung().LoadXElement(args[0], args[1], ref xml);
            Console.WriteLine("Rückgabe: {0} ({1})", rc, (Enums.ErrorCodes)rc);
            Console.WriteLine(xml);
            return rc;
        }
    }
}
