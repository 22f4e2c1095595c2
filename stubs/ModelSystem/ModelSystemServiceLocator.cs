// Stand-in for the office application's model system (Dorrinex.ModelSystem.Runtime.Core): the service
// locator, where the application registers its providers, and the application's object pickers, which
// choose from the office data file (the back office's data, see stubs/RConnect); staff and notices are
// those of the back office's current office, where the objection's container looks them up.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dorrinex.ModelSystem.Contracts.Core;
using RConnect.Definitions;

namespace Dorrinex.ModelSystem.Runtime.Core
{
    public class ModelSystemServiceLocator
    {
        private static readonly ModelSystemServiceLocator _instance = new ModelSystemServiceLocator();
        private readonly Dictionary<Type, object> _provider = new Dictionary<Type, object>();

        public static ModelSystemServiceLocator Instance { get { return _instance; } }

        public void Register<T>(T provider) where T : class
        {
            _provider[typeof(T)] = provider;
        }

        public T GetSessionlessProviderOrDefault<T>(object session) where T : class
        {
            object provider;
            return _provider.TryGetValue(typeof(T), out provider) ? (T)provider : null;
        }
    }

    /// <summary>
    /// Die Objektauswahlen der Anwendung über der Datendatei der Kanzlei: Mandanten, Sachbearbeiter,
    /// Dokumente, die Bescheide des Fristenkontrollbuchs und die Auswahl der Einsprüche.
    /// </summary>
    public class DatenPickerProvider : IObjectPickerProvider
    {
        private readonly string _datei;
        private readonly Dictionary<string, Func<ObjectPicker, IEnumerable<Dictionary<string, object>>>> _quellen;

        public DatenPickerProvider(string datei)
        {
            _datei = datei;
            _quellen = new Dictionary<string, Func<ObjectPicker, IEnumerable<Dictionary<string, object>>>>
            {
                { "Mandant", p => Daten("Mandant").Where(m => (string)m.Attribute("Kanzlei") != "true")
                    .Select(m => Zeile("Nummer", (string)m.Attribute("Nr"), "Name", (string)m.Attribute("Kurz"), "PsId", (string)m.Attribute("Id"))) },
                { "Sachbearbeiter", p => Kanzlei().Elements("Mitarbeiter")
                    .Select(m => Zeile("Mitarbeiternummer", (string)m.Attribute("Nr"), "Mitarbeitername", m.Attribute("Vorname").Value + " " + m.Attribute("Nachname").Value)) },
                { "Dokumentauswahl", p => Daten("Dokument").Where(d => (long)d.Attribute("MandantNr") == p.GetMemberNumber("MandantenNummer")
                        && (p.GetMemberNumber("ProjektNummer") == uint.MaxValue || d.Attribute("ProjektNummer") == null
                            || (long)d.Attribute("ProjektNummer") == p.GetMemberNumber("ProjektNummer")))
                    .Select(d => Zeile("Title", (string)d.Attribute("Titel"), "Type", (string)d.Attribute("Typ"), "Link", (string)d.Attribute("Link"))) },
                { "eEinspruchBescheidAuswahl", p => Kanzlei().Elements("Bescheid").Where(b => p.GetMemberNumber("MandantNr") == 0 || (long)b.Attribute("MandantNr") == p.GetMemberNumber("MandantNr"))
                    .Select(b => Zeile("Nr", (string)b.Attribute("Nr"), "Mandant", (string)b.Attribute("MandantNr"), "Verwaltungsakt", (string)b.Attribute("Verwaltungsakt"),
                        "Jahr", (string)b.Attribute("Jahr"), "Bescheiddatum", (string)b.Attribute("Bescheiddatum"), "Selection", (int)b.Attribute("Nr"))) },
                { "eEinspruchAuswahl", p => new[] { "", "Einspruchstatusinfo=Keiner", "Einspruchstatusinfo=Erledigt" }
                    .Select(s => p.GetMemberNumber("FixedMandant") == 0 ? s : "MandantNr=" + p.GetMemberNumber("FixedMandant") + ";" + s)
                    .Select((s, i) => Zeile("Einsprüche", new[] { "alle", "offen", "erledigt" }[i], "Selection", s)) }
            };
        }

        public IEnumerable<string> PickerNames { get { return _quellen.Keys; } }

        public ObjectPicker GetPicker(string name)
        {
            Func<ObjectPicker, IEnumerable<Dictionary<string, object>>> quelle;
            return _quellen.TryGetValue(name, out quelle) ? new ObjectPicker(name, quelle) : null;
        }

        private IEnumerable<XElement> Daten(string element)
        {
            return XDocument.Load(_datei).Root.Elements(element);
        }

        /// <summary>Die aktuelle Kanzlei des Back Office; ist noch keine bekannt, alle.</summary>
        private IEnumerable<XElement> Kanzlei()
        {
            return Daten("Kanzlei").Where(k => ResourceConnection.AktuelleKanzlei == null || (uint)k.Attribute("TopfId") == ResourceConnection.AktuelleKanzlei);
        }

        private static Dictionary<string, object> Zeile(params object[] werte)
        {
            var zeile = new Dictionary<string, object>();
            for (int i = 0; i < werte.Length; i += 2)
                zeile[(string)werte[i]] = werte[i + 1] ?? "";
            return zeile;
        }
    }
}
