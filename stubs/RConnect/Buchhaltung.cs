// Stand-in for the accounting system's data behind RConnect.Definitions: the clients' books held
// in memory, loaded from an XML data file (setting "RConnect.Daten" or ResourceConnection's
// DatenDatei). Releasing the lock records the synchronisation in the file, as the action journal
// of the real system would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RConnect.Definitions.Enums;
using RConnect.Definitions.Fibu;

namespace RConnect.Definitions
{
    public static partial class ResourceConnection
    {
        /// <summary>Datendatei der Buchhaltung; ohne Angabe die Einstellung "RConnect.Daten".</summary>
        public static string DatenDatei
        {
            get { return Buchhaltung.DatenDatei; }
            set { Buchhaltung.DatenDatei = value; }
        }
    }

    internal static class X
    {
        internal static string S(XElement e, string n) { return (string)e.Attribute(n) ?? ""; }
        internal static int I(XElement e, string n, int d = 0) { var a = e.Attribute(n); return a == null ? d : int.Parse(a.Value, CultureInfo.InvariantCulture); }
        internal static decimal D(XElement e, string n) { var a = e.Attribute(n); return a == null ? 0m : decimal.Parse(a.Value, CultureInfo.InvariantCulture); }
        internal static bool B(XElement e, string n) { return (bool?)e.Attribute(n) ?? false; }
        internal static DateTime? Dt(XElement e, string n) { var a = e.Attribute(n); return a == null ? (DateTime?)null : DateTime.Parse(a.Value, CultureInfo.InvariantCulture); }
        internal static Guid G(XElement e, string n, bool create)
        {
            var a = e.Attribute(n);
            if (a == null && create)
            {
                e.SetAttributeValue(n, Guid.NewGuid());
                a = e.Attribute(n);
            }
            return a == null ? Guid.Empty : Guid.Parse(a.Value);
        }
    }

    internal class Buchhaltung
    {
        private static string _datenDatei;
        internal static string DatenDatei
        {
            get { return _datenDatei ?? ConfigurationManager.AppSettings["RConnect.Daten"] ?? "Buchhaltung.xml"; }
            set { _datenDatei = value; }
        }

        internal XDocument Doc;
        internal string Pfad;

        internal static Buchhaltung Laden(string pfad)
        {
            if (!Path.IsPathRooted(pfad))
                pfad = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pfad);
            return new Buchhaltung { Pfad = pfad, Doc = XDocument.Load(pfad) };
        }
    }

    internal partial class BoLibrary : IBOLibrary
    {
        internal readonly Buchhaltung Daten;
        internal DateTime? LockZeit;
        /// <summary>Mandanten, deren Aktionsjournal der Lauf seit der Sperre gelesen hat.</summary>
        internal readonly HashSet<XElement> GeleseneJournale = new HashSet<XElement>();
        private bool _open = true;

        internal BoLibrary(Buchhaltung daten) { Daten = daten; }

        public bool IsOpen() { return _open; }
        public void Close() { _open = false; }
        public void Dispose() { UnLock(); }

        public IContext Lock()
        {
            LockZeit = DateTime.Now;
            return new Kontext(this);
        }

        /// <summary>
        /// Gibt die Sperre frei und vermerkt für jeden Mandanten, dessen aktives Journal der Lauf
        /// gelesen hat, den Abgleich: seit dem Beginn des letzten Wirtschaftsjahres (oder dem
        /// bisherigen Beginn) bis zum letzten gebuchten Monat, Zeitpunkt der Sperre.
        /// </summary>
        public void UnLock()
        {
            if (LockZeit == null)
                return;
            foreach (var journal in Daten.Doc.Root.Elements("Mandant").Elements("Journal").Where(j => X.B(j, "Aktiv") && GeleseneJournale.Contains(j.Parent)))
            {
                var projekt = new FibuProjekt(new Mandant(this, journal.Parent));
                var wj = projekt.GetLastWJ();
                var monate = projekt.Jahre.SelectMany(w => w.Buchungen).Select(b => new DateTime(b.BuchungsJahr, b.BuchungsMonat, 1)).ToList();
                if (wj == null || monate.Count == 0)
                    continue;
                var sync = journal.Element("Sync");
                if (sync == null)
                    journal.AddFirst(sync = new XElement("Sync", new XAttribute("Seit", wj.Beginn.ToString("yyyy-MM-dd"))));
                sync.SetAttributeValue("Bis", monate.Max().ToString("yyyy-MM-dd"));
                sync.SetAttributeValue("Zeitpunkt", LockZeit.Value.ToString("o"));
            }
            LockZeit = null;
            GeleseneJournale.Clear();
            Daten.Doc.Save(Daten.Pfad);
        }

        public IMandant GetMandant(uint mandantNr, bool isKanzlei)
        {
            var e = Daten.Doc.Root.Elements("Mandant").FirstOrDefault(m => X.I(m, "Nr") == mandantNr && X.B(m, "Kanzlei") == isKanzlei);
            if (e == null)
                throw new ArgumentException(string.Format("Mandant {0} ist nicht vorhanden.", mandantNr));
            return new Mandant(this, e);
        }

        public IMandanten GetMandanten(bool isKanzlei)
        {
            return new Liste<IMandant>(Daten.Doc.Root.Elements("Mandant").Where(m => X.B(m, "Kanzlei") == isKanzlei).Select(m => (IMandant)new Mandant(this, m)));
        }
    }

    internal partial class Kontext : IContext
    {
        private readonly BoLibrary _lib;
        internal Kontext(BoLibrary lib) { _lib = lib; }
        public void ReleaseAll() { _lib.UnLock(); }
        public void Dispose() { _lib.UnLock(); }
    }

    internal class Liste<T> : IMandanten, IKonten, IBuchungen, IFibuActionJournalContainer
    {
        protected readonly List<T> Elemente;
        internal Liste(IEnumerable<T> elemente) { Elemente = elemente.ToList(); }
        public virtual IEnumerator GetEnumerator() { return Elemente.GetEnumerator(); }
        public void Dispose() { }
    }

    internal partial class Mandant : IMandant
    {
        internal readonly BoLibrary Lib;
        internal readonly XElement E;
        internal Mandant(BoLibrary lib, XElement e) { Lib = lib; E = e; }

        public uint MandantNr { get { return (uint)X.I(E, "Nr"); } }
        public bool IsKanzlei() { return X.B(E, "Kanzlei"); }
        public void Dispose() { }

        public IProject GetProject(ProjektSachgebiet sachgebiet, int nummer)
        {
            if ((sachgebiet == ProjektSachgebiet.psFibu || sachgebiet == ProjektSachgebiet.REWE || sachgebiet == ProjektSachgebiet.Rechnungswesen)
                && E.Elements("Wirtschaftsjahr").Any())
                return new FibuProjekt(this);
            if (sachgebiet == ProjektSachgebiet.psKOST && E.Elements("Kostenstelle").Any())
                return new ControllingProjekt(this);
            return null;
        }

        public Auswertungskreis GetAuswertungskreisHandelsbilanz(DateTime stichtag)
        {
            return LoadAuswertungskreise().FirstOrDefault(a => a.BilanzierungsArt == BilanzierungsArt.baHandelsbilanz);
        }

        public Auswertungskreis GetAuswertungskreisSteuerbilanz(DateTime stichtag)
        {
            return LoadAuswertungskreise().FirstOrDefault(a => a.BilanzierungsArt == BilanzierungsArt.baSteuerbilanz);
        }

        public ICollection<Buchungskreis> LoadBuchungskreise(DateTime stichtag)
        {
            return E.Elements("Buchungskreis").Select(b => new Buchungskreis
            {
                Nummer = X.I(b, "Nummer"), Bezeichnung = X.S(b, "Bezeichnung"), KostAnbindung = X.B(b, "KostAnbindung"),
                OPVerwaltung = X.B(b, "OPVerwaltung"), UseColor = X.B(b, "Farbe"),
                RGBColor_Red = X.I(b, "Rot"), RGBColor_Green = X.I(b, "Gruen"), RGBColor_Blue = X.I(b, "Blau")
            }).ToList();
        }

        public ICollection<Auswertungskreis> LoadAuswertungskreise()
        {
            var kreise = LoadBuchungskreise(DateTime.MinValue);
            return E.Elements("Auswertungskreis").Select(a => new Auswertungskreis
            {
                AuswertungskreisID = X.I(a, "Id"), Bezeichnung = X.S(a, "Bezeichnung"),
                BilanzierungsArt = (BilanzierungsArt)X.I(a, "BilanzierungsArt"), IsStartUp = X.B(a, "StartUp"), IsStartUpBilanz = X.B(a, "StartUpBilanz"),
                Buchungskreise = kreise.Where(k => X.S(a, "Buchungskreise").Split(',').Contains(k.Nummer.ToString())).ToList(),
                UseColor = X.B(a, "Farbe"), RGBColor_Red = X.I(a, "Rot"), RGBColor_Green = X.I(a, "Gruen"), RGBColor_Blue = X.I(a, "Blau")
            }).ToList();
        }
    }
}
