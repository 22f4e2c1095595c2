// Stand-in for the accounting system's bookkeeping (RConnect.Definitions.Fibu): fiscal years,
// accounts, postings, open items, action journal and BWA figures computed from the data file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using RConnect.Definitions.Enums;
using RConnect.Definitions.Fibu;

namespace RConnect.Definitions
{
    internal partial class FibuProjekt : IFibuProject
    {
        internal readonly Mandant M;
        internal FibuProjekt(Mandant m) { M = m; }

        public bool IsAbstract { get { return false; } }
        public void Dispose() { }

        internal IEnumerable<Wj> Jahre { get { return M.E.Elements("Wirtschaftsjahr").Select(w => new Wj(this, w)); } }
        public IEnumerator GetEnumerator() { return Jahre.GetEnumerator(); }

        public IWirtschaftsjahr GetLastWJ() { return Jahre.Where(w => w.Typ != WirtschaftsjahrTyp.wtPlanjahr).OrderBy(w => w.Beginn).LastOrDefault(); }
        public IWirtschaftsjahr GetWJ(DateTime datum) { return Jahre.FirstOrDefault(w => w.Typ != WirtschaftsjahrTyp.wtPlanjahr && w.Beginn <= datum && datum <= w.Ende); }
        public IFibuActionJournalManager GetFibuActionJournalManager() { return new Journal(this); }
        public ICollection<Auswertungskreis> GetAuswertungskreise(TargetTopic topic) { return M.LoadAuswertungskreise(); }

        public IOPs GetOPs()
        {
            return new OPs(Jahre.Where(w => w.HasOPVerwaltung())
                .SelectMany(w => w.E.Elements("Buchung").SelectMany(b => b.Elements("Detail").Where(d => d.Attribute("OP") != null).Select(d => new OP(new Buchung(b, w), d)))));
        }

        internal Buchung FindeBuchung(Guid guid)
        {
            return Jahre.SelectMany(w => w.E.Elements("Buchung").Where(b => X.G(b, "Guid", false) == guid).Select(b => new Buchung(b, w))).FirstOrDefault();
        }

        internal Konto FindeKonto(Guid guid)
        {
            return Jahre.SelectMany(w => w.E.Elements("Konto").Where(k => X.G(k, "Guid", false) == guid).Select(k => new Konto(w, k))).FirstOrDefault();
        }
    }

    internal partial class ControllingProjekt : IControllingProject
    {
        private readonly Mandant _m;
        internal ControllingProjekt(Mandant m) { _m = m; }
        public bool IsAbstract { get { return false; } }
        public void Dispose() { }

        private List<XElement> JahrElemente { get { return _m.E.Elements("Wirtschaftsjahr").ToList(); } }
        public int AnzahlWJ { get { return JahrElemente.Count; } }
        public ControllingWJ GetWJAt(int index)
        {
            var w = JahrElemente[index];
            return new ControllingWJ { Planjahr = X.B(w, "Plan"), Beginn = X.Dt(w, "Beginn").Value, Ende = X.Dt(w, "Ende").Value };
        }

        private List<Kostkreis> Kreise
        {
            get
            {
                return _m.E.Elements("Kostenstelle").GroupBy(k => X.I(k, "Kreis", 1)).Select(g =>
                {
                    var kreis = new Kostkreis { KostKreisNr = g.Key };
                    kreis.Kostenstellen.AddRange(g.Select(k => new Kostenstelle
                    {
                        Nummer = X.I(k, "Nummer"), Bereich = X.B(k, "Bereich"), Verantwortlicher = X.S(k, "Verantwortlich"),
                        Bezeichnung = X.S(k, "Bezeichnung"), KurzBezeichnung = X.S(k, "Kurz")
                    }));
                    return kreis;
                }).ToList();
            }
        }
        public int AnzahlKostkreise { get { return Kreise.Count; } }
        public Kostkreis GetKostkreisAt(int index) { return Kreise[index]; }
    }

    internal partial class Wj : IWirtschaftsjahr
    {
        internal readonly FibuProjekt P;
        internal readonly XElement E;
        internal Wj(FibuProjekt p, XElement e) { P = p; E = e; }
        public void Dispose() { }

        public WirtschaftsjahrTyp Typ { get { return X.B(E, "Plan") ? WirtschaftsjahrTyp.wtPlanjahr : WirtschaftsjahrTyp.wtNormal; } }
        public DateTime Beginn { get { return X.Dt(E, "Beginn").Value; } }
        public DateTime Ende { get { return X.Dt(E, "Ende").Value; } }
        public int AktuellePeriode { get { return X.I(E, "Periode", 1); } }
        public bool HasOPVerwaltung() { return X.B(E, "OPVerwaltung"); }

        /// <summary>Periode (1..) des Monats im Wirtschaftsjahr.</summary>
        internal int PeriodeVon(int jahr, int monat) { return jahr * 12 + monat - (Beginn.Year * 12 + Beginn.Month) + 1; }

        public IKontenrahmen GetKontenrahmen()
        {
            var kr = P.M.E.Elements("Kontenrahmen").FirstOrDefault(k => X.I(k, "Nummer") == X.I(E, "Kontenrahmen"));
            return kr == null ? null : new Kontenrahmen(kr);
        }

        public AbcAnalyseEinstellung GetAbcAnalyseEinstellung()
        {
            var a = E.Element("Abc") ?? new XElement("Abc");
            return new AbcAnalyseEinstellung
            {
                KreditorGruppeA = X.D(a, "KreditorA"), KreditorGruppeB = X.D(a, "KreditorB"), KreditorGruppeC = X.D(a, "KreditorC"), KreditorGruppeD = X.D(a, "KreditorD"),
                KreditorBrutto = X.B(a, "KreditorBrutto"),
                DebitorGruppeA = X.D(a, "DebitorA"), DebitorGruppeB = X.D(a, "DebitorB"), DebitorGruppeC = X.D(a, "DebitorC"), DebitorGruppeD = X.D(a, "DebitorD"),
                DebitorBrutto = X.B(a, "DebitorBrutto")
            };
        }

        internal IEnumerable<Konto> Konten { get { return E.Elements("Konto").Select(k => new Konto(this, k)); } }
        private IKonten Konten_(KontoArt art) { return new Liste<IKonto>(Konten.Where(k => k.KontoArt == art)); }
        public IKonten GetSachkonten() { return Konten_(KontoArt.kaSach); }
        public IKonten GetDebitorkonten() { return Konten_(KontoArt.kaDebitor); }
        public IKonten GetKreditorkonten() { return Konten_(KontoArt.kaKreditor); }
        public IKonto GetKonto(int nummer) { return Konten.FirstOrDefault(k => k.Nummer == nummer); }

        internal IEnumerable<Buchung> Buchungen { get { return E.Elements("Buchung").Select(b => new Buchung(b, this)); } }
        public IBuchungen GetBuchungen() { return new Liste<IBuchung>(Buchungen); }

        public object LoadInfo(BwaInfoParameter parameter)
        {
            var rahmen = P.M.E.Elements("BwaRahmen").FirstOrDefault(r => X.I(r, "Nummer") == parameter.BwaRahmen);
            return rahmen == null ? null : new BwaInfo(this, rahmen, parameter.Periode);
        }
    }

    internal partial class Kontenrahmen : IKontenrahmen
    {
        private readonly XElement _e;
        internal Kontenrahmen(XElement e) { _e = e; }
        public void Dispose() { }
        public int Nummer { get { return X.I(_e, "Nummer"); } }
        public int UrsprungsKontenrahmenNr { get { return X.I(_e, "Ursprung"); } }
        public string Bezeichnung { get { return X.S(_e, "Bezeichnung"); } }
        public IEnumerable<Gruppensumme> GetGruppensummen()
        {
            return _e.Elements("Gruppensumme").Select(g => new Gruppensumme
            {
                NachKonto = X.I(g, "NachKonto"), Bezeichnung = X.S(g, "Bezeichnung"), VonKonto = X.I(g, "VonKonto"), BisKonto = X.I(g, "BisKonto")
            }).ToList();
        }
    }

    internal partial class Konto : IKonto, ISachKonto, IPersKonto
    {
        private readonly Wj _wj;
        internal readonly XElement E;
        internal Konto(Wj wj, XElement e) { _wj = wj; E = e; }
        public void Dispose() { }

        public int Nummer { get { return X.I(E, "Nr"); } }
        public string Kurzbezeichnung { get { return X.S(E, "Kurz"); } }
        public string Langbezeichnung { get { return X.S(E, "Lang"); } }
        public KontoArt KontoArt { get { return X.S(E, "Art") == "Debitor" ? KontoArt.kaDebitor : X.S(E, "Art") == "Kreditor" ? KontoArt.kaKreditor : KontoArt.kaSach; } }
        public IWirtschaftsjahr GetWJ() { return _wj; }
        public Guid GetCreateKontoGuid(bool create) { return X.G(E, "Guid", create); }
        public ISachKonto GetSachKonto() { return KontoArt == KontoArt.kaSach ? this : null; }
        public IPersKonto GetPersKonto() { return KontoArt == KontoArt.kaSach ? null : this; }

        public bool IsFinanzkonto() { return X.B(E, "Finanz"); }
        public bool IsSteuerkonto() { return X.B(E, "Steuer"); }
        public KontoBilanzBereichV2 GetBilanzBereichSimple() { return (KontoBilanzBereichV2)X.I(E, "Bilanzbereich"); }

        public IKontakt GetKontakt() { return E.Attribute("Name") == null ? null : new Kontakt(E); }
    }

    internal partial class Kontakt : IKontakt, IKontaktPerson
    {
        private readonly XElement _e;
        internal Kontakt(XElement e) { _e = e; }
        public void Dispose() { }

        public IKontaktPerson PersonDaten { get { return _e.Attribute("Anrede") == null ? null : this; } }
        public string Anrede { get { return X.S(_e, "Anrede"); } }
        public string Name { get { return X.S(_e, "Name"); } }
        public string Name2 { get { return X.S(_e, "Name2"); } }
        public string Name3 { get { return X.S(_e, "Name3"); } }
        public string Name4 { get { return X.S(_e, "Name4"); } }

        public List<Adresse> Adresse
        {
            get
            {
                var liste = new List<Adresse>();
                if (_e.Attribute("Ort") != null)
                    liste.Add(new Adresse { Land = X.S(_e, "Land"), Bundesland = X.S(_e, "Bundesland"), Plz = X.S(_e, "Plz"), Ort = X.S(_e, "Ort"), Strasse = X.S(_e, "Strasse") });
                return liste;
            }
        }

        /// <summary>Telefon und Email sind bevorzugt, Telefon2 nicht.</summary>
        public List<Kommunikation> Kommunikation
        {
            get
            {
                var liste = new List<Kommunikation>();
                foreach (var n in new[] { "Telefon2", "Telefon", "Email" })
                {
                    if (_e.Attribute(n) != null)
                        liste.Add(new Kommunikation { Typ = n == "Email" ? KommunikationsTyp.Emailadresse : KommunikationsTyp.Telefon, Bevorzugt = n != "Telefon2", Nummer = X.S(_e, n) });
                }
                return liste;
            }
        }
    }

    internal partial class Buchung : IBuchung
    {
        internal readonly XElement E;
        internal readonly Wj W;
        internal Buchung(XElement e, Wj w = null) { E = e; W = w; }
        public void Dispose() { }
        public IEnumerator GetEnumerator() { return E.Elements("Detail").Select(d => new Detail(d)).GetEnumerator(); }

        public int BuchungsNr { get { return X.I(E, "Nr"); } }
        public DateTime BelegDatum { get { return X.Dt(E, "Belegdatum").Value; } }
        public int BuchungsJahr { get { return X.I(E, "Jahr", BelegDatum.Year); } }
        public int BuchungsMonat { get { return X.I(E, "Monat", BelegDatum.Month); } }
        public int BuchungskreisNr { get { return X.I(E, "Kreis", 1); } }
        public bool IsABBuchung { get { return X.B(E, "AB"); } }
        public bool IsStornoBuchung { get { return X.B(E, "Storno"); } }
        public bool IsAufhebungSteuerschluesselAutomatik { get { return X.B(E, "AufhebungSteuerautomatik"); } }
        public bool IsBuchungOhneWarenumsatz { get { return X.B(E, "OhneWarenumsatz"); } }
        public int BuchungsschluesselNr { get { return X.I(E, "Buchungsschluessel"); } }
        public Buchungsherkunft Herkunft { get { return (Buchungsherkunft)Enum.Parse(typeof(Buchungsherkunft), "bh" + (X.S(E, "Herkunft") == "" ? "Dialog" : X.S(E, "Herkunft"))); } }
        public string Herkunftstext { get { return X.S(E, "Herkunft") == "" ? "Dialog" : X.S(E, "Herkunft"); } }
        public Buchungsart Art { get { return (Buchungsart)X.I(E, "Art"); } }
        public string AnlageBenutzer { get { return X.S(E, "Benutzer"); } }
        public string LetzteAenderungBenutzer { get { return X.S(E, "GeaendertVon"); } }
        public DateTime? AnlageDatum { get { return X.Dt(E, "Angelegt"); } }
        public DateTime? LetzteAenderungDatum { get { return X.Dt(E, "Geaendert"); } }
        public IEnumerable<string> Beleglinks { get { return E.Elements("Link").Select(l => l.Value); } }
        public Guid GetCreateBuchungsGuid(bool create) { return X.G(E, "Guid", create); }
        public Guid GetReceiptId() { return X.G(E, "Beleg", false); }
        public string GetFreiesFeldKategorie() { return X.S(E, "FeldKategorie"); }
        public string GetFreiesFeld(int nummer) { return X.S(E, "Feld" + nummer); }
    }

    internal partial class Detail : IBuchungsDetail
    {
        internal readonly XElement E;
        internal Detail(XElement e) { E = e; }
        public void Dispose() { }

        public int KontoNr { get { return X.I(E, "Konto"); } }
        public int GegenKontoNr { get { return X.I(E, "Gegenkonto"); } }
        public int UnterKontoNr { get { return X.I(E, "Unterkonto"); } }
        public string BelegNr1 { get { return X.S(E, "Beleg1"); } }
        public string BelegNr2 { get { return X.S(E, "Beleg2"); } }
        public decimal Betrag { get { return X.D(E, "Betrag"); } }
        public int SteuerschluesselNr { get { return X.I(E, "Steuerschluessel"); } }
        public string Buchungstext { get { return X.S(E, "Text"); } }
        public string UStId { get { return X.S(E, "UStId"); } }
        public string AbweichenderSortierschluessel { get { return X.S(E, "Sortierschluessel"); } }
        public bool IsBrutto() { return X.B(E, "Brutto"); }
        public bool IsKostRelevant() { return E.Elements("Kost").Any(); }
        public Guid GetCreateBuchungsDetailId(bool create) { return X.G(E, "Id", create); }

        public List<IKostAufteilung> GetKostaufteilungen(int kostRelevanzTyp)
        {
            return E.Elements("Kost").Where(k => X.I(k, "Kreis", 1) == kostRelevanzTyp)
                .Select(k => (IKostAufteilung)new KostAufteilung { Kostenstelle = X.I(k, "Kostenstelle"), Betrag = X.D(k, "Betrag"), Menge = X.D(k, "Menge") }).ToList();
        }
    }

    internal partial class KostAufteilung : IKostAufteilung
    {
        public int Kostenstelle { get; set; }
        public decimal Betrag { get; set; }
        public decimal Menge { get; set; }
        public void Dispose() { }
    }

    internal partial class OPs : Liste<IOP>, IOPs
    {
        private OPFilter _filter;
        internal OPs(IEnumerable<OP> ops) : base(ops) { }
        public void SetFilter(OPFilter filter) { _filter = filter; }
        public override IEnumerator GetEnumerator()
        {
            return Elemente.Where(op => _filter == null || ((OP)op).Ausgeziffert == _filter.Ausgeziffert).GetEnumerator();
        }
    }

    /// <summary>Offener Posten: eine Buchungszeile mit dem Merkmal OP ("offen" oder "ausgeziffert").</summary>
    internal partial class OP : IOP
    {
        private readonly Buchung _b;
        private readonly XElement _d;
        internal OP(Buchung b, XElement d) { _b = b; _d = d; }
        public void Dispose() { }

        internal bool Ausgeziffert { get { return X.S(_d, "OP") == "ausgeziffert"; } }
        public IBuchungsDetail GetBuchungsDetail() { return new Detail(_d); }
        public IBuchung GetBuchung() { return _b; }
        public DateTime GetDatumLetzteMahnung(int stufe) { return X.Dt(_d, "Mahnung" + stufe) ?? DateTime.MinValue; }
        public int Mahnstufe { get { return X.I(_d, "Mahnstufe"); } }
        public bool IsMahnungGesperrt(DateTime stichtag) { var bis = X.Dt(_d, "MahnsperreBis"); return bis != null && stichtag <= bis.Value; }
        public Zahlstatus Zahlstatus { get { return Ausgeziffert ? Zahlstatus.zsBezahlt : _d.Attribute("Rest") != null ? Zahlstatus.zsTeilbezahlt : Zahlstatus.zsOffen; } }
        public decimal GetRestbetragProBelegNr1() { return Ausgeziffert ? 0m : _d.Attribute("Rest") != null ? X.D(_d, "Rest") : X.D(_d, "Betrag"); }
        public DateTime GetErrechneteFaelligkeit() { return X.Dt(_d, "Faelligkeit") ?? _b.BelegDatum.AddDays(30); }
        public int BuchungsdatumJahr { get { return _b.BuchungsJahr; } }
        public int BuchungsdatumMonat { get { return _b.BuchungsMonat; } }
        public int KontoNr { get { return X.I(_d, "Konto"); } }
    }

    /// <summary>
    /// Aktionsjournal: Element "Journal" (Aktiv, letzter Abgleich "Sync", Einträge "Eintrag" mit
    /// Zeit, Aktion, Objekt und Guid des Kontos oder der Buchung).
    /// </summary>
    internal partial class Journal : IFibuActionJournalManager
    {
        private readonly FibuProjekt _p;
        private readonly XElement _e;
        internal Journal(FibuProjekt p)
        {
            _p = p;
            _e = p.M.E.Element("Journal") ?? new XElement("Journal");
            p.M.Lib.GeleseneJournale.Add(p.M.E);
        }
        public void Dispose() { }

        public bool IsLockedForSynchronization(SynchronizationTopic topic) { return _p.M.Lib.LockZeit != null; }
        public bool IsActionJournalActive(SynchronizationTopic topic, ActionJournalCriteria.ObjectType objectType) { return X.B(_e, "Aktiv"); }

        public int GetLastSyncStatus(SynchronizationTopic topic, ActionJournalCriteria.ObjectType objectType,
            ref DateTime sinceDate, ref DateTime untilDate, ref DateTime lastSyncDate, ref int lastSyncNanoSeconds)
        {
            var sync = _e.Element("Sync");
            // Nie abgeglichen: kein Zeitraum (MinValue), woran der Aufrufer die Vollkopie erkennt.
            if (sync == null)
            {
                sinceDate = untilDate = lastSyncDate = DateTime.MinValue;
                return 0;
            }
            sinceDate = X.Dt(sync, "Seit").Value;
            untilDate = X.Dt(sync, "Bis").Value;
            lastSyncDate = X.Dt(sync, "Zeitpunkt").Value;
            lastSyncNanoSeconds = 0;
            return 0;
        }

        public IFibuActionJournalContainer GetContainer(ActionJournalCriteria criteria)
        {
            var lockZeit = _p.M.Lib.LockZeit ?? DateTime.MaxValue;
            return new Liste<IFibuActionJournalEntry>(_e.Elements("Eintrag")
                .Where(x => X.S(x, "Objekt") == criteria.ObjektTypeCriteria.ToString() && X.Dt(x, "Zeit") > criteria.TimeStamp && X.Dt(x, "Zeit") <= lockZeit)
                .Select(x => (IFibuActionJournalEntry)new JournalEintrag(_p, x)));
        }
    }

    internal partial class JournalEintrag : IFibuActionJournalEntry
    {
        private readonly FibuProjekt _p;
        private readonly XElement _e;
        internal JournalEintrag(FibuProjekt p, XElement e) { _p = p; _e = e; }
        public void Dispose() { }

        public ActionJournalCriteria.ActionType ActionType { get { return (ActionJournalCriteria.ActionType)Enum.Parse(typeof(ActionJournalCriteria.ActionType), X.S(_e, "Aktion")); } }
        public ActionJournalCriteria.ObjectType ObjectType { get { return (ActionJournalCriteria.ObjectType)Enum.Parse(typeof(ActionJournalCriteria.ObjectType), X.S(_e, "Objekt")); } }
        public Guid ObjectGuid { get { return X.G(_e, "Guid", false); } }
        public bool TryGetKonto(ref IKonto konto) { konto = _p.FindeKonto(ObjectGuid); return konto != null; }
        public bool TryGetBuchung(ref IBuchung buchung) { buchung = _p.FindeBuchung(ObjectGuid); return buchung != null; }
    }

    /// <summary>
    /// BWA eines Wirtschaftsjahres: Positionen aus dem BWA-Rahmen (Kontenbereiche), Werte je Spalte
    /// ("Monat": die Periode, "Kumuliert": Perioden 1 bis zur Periode) aus den Buchungen.
    /// </summary>
    internal partial class BwaInfo : IBwaInfo
    {
        private readonly Wj _wj;
        private readonly XElement _rahmen;
        private readonly int _periode;
        internal BwaInfo(Wj wj, XElement rahmen, int periode) { _wj = wj; _rahmen = rahmen; _periode = periode; }
        public void Dispose() { }

        public Auswertungsart GetAuswertungsart(string key)
        {
            var a = _rahmen.Elements("Auswertungsart").FirstOrDefault(x => X.S(x, "Key") == key);
            if (a == null)
                return null;
            var art = new Auswertungsart { Bezeichnung = X.S(a, "Bezeichnung") };
            art.Spalten.AddRange(a.Elements("Spalte").Select(s => new SpalteMitWert { Ueberschrift1 = X.S(s, "Ueberschrift1"), Ueberschrift2 = X.S(s, "Ueberschrift2"), Ueberschrift3 = X.S(s, "Ueberschrift3"), Grafik = X.B(s, "Grafik"), Wert = X.S(s, "Wert") }));
            return art;
        }

        public List<IBwaPosition> GetBwaPositionen(Auswertungsart art)
        {
            return _rahmen.Elements("Position").Select(p => (IBwaPosition)new BwaPosition(p, Werte(art, X.I(p, "VonKonto"), X.I(p, "BisKonto"), X.B(p, "Umkehren")))).ToList();
        }

        public IEnumerable<KontenInfo> GetKontenZurPosition(IBwaPosition position, Auswertungsart art)
        {
            var bp = (BwaPosition)position;
            return _wj.Konten.Where(k => k.KontoArt == KontoArt.kaSach && bp.VonKonto <= k.Nummer && k.Nummer <= bp.BisKonto)
                .Select(k => new KontenInfo { MandantNummer = _wj.P.M.MandantNr, Konto = k.Nummer, Bezeichnung = k.Langbezeichnung, Werte = Werte(art, k.Nummer, k.Nummer, bp.GrafikVZUmkehren) }).ToList();
        }

        /// <summary>Saldo (Soll minus Haben) der Konten von..bis je Spalte.</summary>
        private List<PositionsWert> Werte(Auswertungsart art, int von, int bis, bool umkehren)
        {
            var letzte = _periode > 12 ? _wj.PeriodeVon(_wj.Ende.Year, _wj.Ende.Month) : _periode;
            return art.Spalten.Select(s =>
            {
                decimal summe = 0m;
                foreach (var b in _wj.Buchungen)
                {
                    var p = _wj.PeriodeVon(b.BuchungsJahr, b.BuchungsMonat);
                    if (p > letzte || (((SpalteMitWert)s).Wert == "Monat" && p != letzte))
                        continue;
                    foreach (Detail d in b)
                    {
                        if (von <= d.KontoNr && d.KontoNr <= bis) summe += d.Betrag;
                        if (von <= d.GegenKontoNr && d.GegenKontoNr <= bis) summe -= d.Betrag;
                    }
                }
                return new PositionsWert { Betrag = umkehren ? -summe : summe };
            }).ToList();
        }
    }

    internal class SpalteMitWert : AuswertungSpaltendefinition
    {
        internal string Wert;
    }

    internal partial class BwaPosition : IBwaPosition
    {
        private readonly XElement _e;
        internal BwaPosition(XElement e, List<PositionsWert> werte) { _e = e; Bilanzwerte = werte; }
        internal int VonKonto { get { return X.I(_e, "VonKonto"); } }
        internal int BisKonto { get { return X.I(_e, "BisKonto"); } }

        public int Position { get { return X.I(_e, "Nr"); } }
        public string Bezeichnung { get { return X.S(_e, "Bezeichnung"); } }
        public PositionsArt PositionsArt { get { return X.S(_e, "Art") == "Summe" ? PositionsArt.paSumme : PositionsArt.paZeile; } }
        public bool BalkenGrafik { get { return X.B(_e, "Grafik"); } }
        public bool Grafik { get { return X.B(_e, "Grafik"); } }
        public bool GrafikVZUmkehren { get { return X.B(_e, "Umkehren"); } }
        public bool FormatBold { get { return X.B(_e, "Fett"); } }
        public bool FormatShaded { get { return X.B(_e, "Schattiert"); } }
        public bool ZeileNichtAndrucken { get { return X.B(_e, "NichtDrucken"); } }
        public IEnumerable<PositionsWert> Bilanzwerte { get; private set; }
    }
}
