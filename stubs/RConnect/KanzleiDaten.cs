// Stand-in for the office back end behind RConnect.Definitions.Kanzlei (used by eEinspruch):
// offices, locations, staff, clients, the deadline book's notices, objections and ELSTER orders held
// in the XML data file (ResourceConnection.DatenDatei); storing writes the file back. The root's
// attribute "Umgebung" (Client/Server) gives the source type. One user only: no record locks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using RConnect.Definitions.Enums;
using RConnect.Definitions.Kanzlei;

namespace RConnect.Definitions
{
    public static partial class ResourceConnection
    {
        /// <summary>Die aktuelle Kanzlei (TopfId): die des Einspruchs, der zuletzt angelegt, gelesen oder einer Kanzlei zugeordnet wurde.</summary>
        public static uint? AktuelleKanzlei { get; internal set; }
    }

    internal partial class BoLibrary : IGlobalDataFactory
    {
        private XElement Root { get { return Daten.Doc.Root; } }

        public Implementierung SourceType
        {
            get { return X.S(Root, "Umgebung") == "Server" ? Implementierung.Server : Implementierung.Client; }
        }

        /// <summary>Der Client sucht eine Kanzlei nach ihrer Nummer, der Server nach ihrer Id.</summary>
        internal XElement KanzleiElement(uint kanzleiNr)
        {
            string schluessel = SourceType == Implementierung.Server ? "Id" : "Nr";
            return Root.Elements("Kanzlei").FirstOrDefault(k => X.I(k, schluessel) == kanzleiNr);
        }

        public IKanzlei GetKanzlei(uint kanzleiNr)
        {
            var e = KanzleiElement(kanzleiNr);
            return e == null ? null : new KanzleiObjekt(this, e);
        }

        public List<IKanzlei> GetKanzleiListe()
        {
            return Root.Elements("Kanzlei").Select(e => (IKanzlei)new KanzleiObjekt(this, e)).ToList();
        }

        public IMandant GetMandant(uint mandantNr)
        {
            var e = Root.Elements("Mandant").FirstOrDefault(m => X.I(m, "Nr") == mandantNr && !X.B(m, "Kanzlei"));
            return e == null ? null : new Mandant(this, e);
        }

        public IMandant GetMandantById(int mandantId)
        {
            var e = Root.Elements("Mandant").FirstOrDefault(m => X.I(m, "Id") == mandantId);
            return e == null ? null : new Mandant(this, e);
        }

        public Mitarbeiter GetMitarbeiter(uint kanzleiNr, uint mitarbeiterNr)
        {
            var k = KanzleiElement(kanzleiNr);
            var e = k == null ? null : k.Elements("Mitarbeiter").FirstOrDefault(m => X.I(m, "Nr") == mitarbeiterNr);
            return e == null ? null : new Mitarbeiter { Vorname = X.S(e, "Vorname"), Nachname = X.S(e, "Nachname"), Kurzbezeichnung = X.S(e, "Kurz") };
        }

        public IGlobalDataFactory GetGlobalDataFactory() { return this; }
        public IAuftragContainer GetAuftragContainer() { return new AuftragContainer(this); }

        internal void Speichern() { Daten.Doc.Save(Daten.Pfad); }
    }

    internal partial class Mandant : IMandantenDaten
    {
        public int MandantId { get { return X.I(E, "Id"); } }
        public string GetKurzbezeichnung() { return X.S(E, "Kurz"); }
        public IMandantenDaten GetMandantenInterface() { return this; }

        public MandantenType MandantTyp
        {
            get { MandantenType t; return Enum.TryParse(X.S(E, "Typ"), out t) ? t : MandantenType.Unbekannt; }
        }

        public List<SteuernummerFinanzamt> SteuernummerFinanzamtListe
        {
            get { return E.Elements("Finanzamt").Select(f => new SteuernummerFinanzamt { Finanzamt = X.S(f, "Nr"), Steuernummer = X.S(f, "Steuernummer") }).ToList(); }
        }

        public IKontakt GetKontaktInterface(KontaktType typ)
        {
            var k = E.Elements("Kontakt").FirstOrDefault(e => X.S(e, "Typ") == typ.ToString());
            return k == null ? null : new KanzleiKontakt(k);
        }
    }

    /// <summary>Die Konto-Kontakte der Buchhaltung: eine Person, wenn eine Anrede außer "Firma" da ist.</summary>
    internal partial class Kontakt : IKontaktFirma
    {
        public bool IsPerson { get { return PersonDaten != null && Anrede != "Firma"; } }
        public bool IsFirma { get { return !IsPerson; } }
        public IKontaktFirma FirmenDaten { get { return this; } }
        public string Bezeichnung { get { return Name; } }
        public string SteuerIdentnummer { get { return X.S(_e, "IdNr"); } }
        public string Vorname { get { return Name2; } }
        public string AkadGrad { get { return X.S(_e, "Titel"); } }
    }

    /// <summary>Kontakt eines Mandanten oder der Kanzlei: Person oder Firma (Attribut "Firma"), Adressen als Kindelemente.</summary>
    internal class KanzleiKontakt : IKontakt, IKontaktPerson, IKontaktFirma
    {
        private readonly XElement _e;
        internal KanzleiKontakt(XElement e) { _e = e; }
        public void Dispose() { }

        public bool IsFirma { get { return _e.Attribute("Firma") != null; } }
        public bool IsPerson { get { return !IsFirma; } }
        public IKontaktPerson PersonDaten { get { return IsPerson ? this : null; } }
        public IKontaktFirma FirmenDaten { get { return IsFirma ? this : null; } }
        public string Bezeichnung { get { return X.S(_e, "Firma"); } }
        public string Name { get { return IsFirma ? Bezeichnung : X.S(_e, "Name"); } }
        public string Name2 { get { return ""; } }
        public string Name3 { get { return ""; } }
        public string Name4 { get { return ""; } }
        public string Anrede { get { return X.S(_e, "Anrede"); } }
        public string Vorname { get { return X.S(_e, "Vorname"); } }
        public string AkadGrad { get { return X.S(_e, "Titel"); } }
        public string SteuerIdentnummer { get { return X.S(_e, "IdNr"); } }

        public List<Adresse> Adresse
        {
            get { return _e.Elements("Adresse").Select(KanzleiObjekt.LeseAdresse).ToList(); }
        }

        public List<Kommunikation> Kommunikation
        {
            get
            {
                var liste = new List<Kommunikation>();
                if (_e.Attribute("Telefon") != null)
                    liste.Add(new Kommunikation { Typ = KommunikationsTyp.Telefon, Bevorzugt = true, Nummer = X.S(_e, "Telefon") });
                if (_e.Attribute("Email") != null)
                    liste.Add(new Kommunikation { Typ = KommunikationsTyp.Email, Bevorzugt = true, Nummer = X.S(_e, "Email") });
                return liste;
            }
        }
    }

    internal class KanzleiObjekt : IKanzlei2, IeEinspruchContainer
    {
        private readonly BoLibrary _lib;
        private readonly XElement _e;
        internal KanzleiObjekt(BoLibrary lib, XElement e) { _lib = lib; _e = e; }
        public void Dispose() { }

        public uint Nr { get { return (uint)X.I(_e, "Nr"); } }
        public uint KanzleiTopfId { get { return (uint)X.I(_e, "TopfId"); } }
        public int? KanzleiId { get { return _e.Attribute("Id") == null ? (int?)null : X.I(_e, "Id"); } }
        public string KanzleiName { get { return X.S(_e, "Name"); } }
        public uint AktuelleStandortNummer { get { return (uint)X.I(_e, "Standort"); } }

        public IEnumerable<Tuple<string, uint>> GetStandortListe()
        {
            return _e.Elements("Standort").Select(s => Tuple.Create(X.S(s, "Name"), (uint)X.I(s, "Nr"))).ToList();
        }

        public Adresse GetAdresse(uint standortNr)
        {
            var s = _e.Elements("Standort").FirstOrDefault(e => X.I(e, "Nr") == standortNr);
            return s == null ? null : LeseAdresse(s);
        }

        internal static Adresse LeseAdresse(XElement a)
        {
            return new Adresse
            {
                StrasseOhneHausNr = X.S(a, "Strasse"), Hausnummer = X.S(a, "Hausnummer"), Hausnummerzusatz = X.S(a, "HausnummerZusatz"),
                Adressergaenzung = X.S(a, "Zusatz"), Plz = X.S(a, "Plz"), Ort = X.S(a, "Ort"), Landkuerzel = X.S(a, "Land"), Land = X.S(a, "LandName"),
                Postfach = X.S(a, "Postfach"), PlzPostfach = X.S(a, "PlzPostfach"), PlzGrossempfaenger = X.S(a, "PlzGrossempfaenger")
            };
        }

        public IeEinspruchContainer GetEinspruchsContainer() { return this; }

        private XElement EinspruchElement(int nr)
        {
            return _e.Elements("Einspruch").FirstOrDefault(e => X.I(e, "EinspruchsNr") == nr);
        }

        /// <summary>Nummer 0 gibt mit neuAnlegen einen neuen, noch nicht gespeicherten Einspruch am aktuellen Standort.</summary>
        public IeEinspruch GetEinspruch(int einspruchsNr, bool neuAnlegen)
        {
            if (einspruchsNr == 0)
                return neuAnlegen ? Neu() : null;
            var e = EinspruchElement(einspruchsNr);
            return e == null ? null : Einspruch.Lesen(e, _lib);
        }

        private Einspruch Neu()
        {
            return new Einspruch
            {
                KanzleiNr = KanzleiTopfId, KanzleiStandortNr = (int)AktuelleStandortNummer, Einspruchstatus = "0", Einspruchsdatum = DateTime.Today,
                Einspruchsfuehrer = eEinspruchsBeteiligte.Mandanten, Emfangsbevollmaechtigter = eEinspruchsBeteiligte.Kanzlei
            };
        }

        /// <summary>Der Einspruch zum Bescheid des Fristenkontrollbuchs; gibt es keinen, ein neuer mit den Angaben des Bescheids.</summary>
        public IeEinspruch GetEinspruchFromBescheid(int fristenkontrollbuchNr, bool neuAnlegen)
        {
            var e = _e.Elements("Einspruch").FirstOrDefault(x => X.I(x, "FristenkontrollbuchNr") == fristenkontrollbuchNr);
            if (e != null)
                return Einspruch.Lesen(e, _lib);
            var b = _e.Elements("Bescheid").FirstOrDefault(x => X.I(x, "Nr") == fristenkontrollbuchNr);
            if (b == null || !neuAnlegen)
                return null;
            var esp = Neu();
            var mdt = _lib.GetMandant((uint)X.I(b, "MandantNr"));
            esp.MandantNr = X.I(b, "MandantNr");
            esp.MandantId = mdt == null ? 0 : mdt.MandantId;
            esp.FristenkontrollbuchNr = fristenkontrollbuchNr;
            esp.Verwaltungsakt = (eEinspruchType)Enum.Parse(typeof(eEinspruchType), X.S(b, "Verwaltungsakt"));
            esp.Veranlagungsjahr = X.I(b, "Jahr");
            esp.Zeitraum = b.Attribute("Zeitraum") == null ? (int?)null : X.I(b, "Zeitraum");
            esp.Stichdatum = X.Dt(b, "Stichtag");
            esp.Bescheiddatum = X.Dt(b, "Bescheiddatum");
            esp.Fristende = X.Dt(b, "Fristende");
            esp.Finanzamt = X.S(b, "Finanzamt");
            esp.Steuernummer = X.S(b, "Steuernummer");
            if (b.Attribute("Mitarbeiter") != null)
                esp.Mitarbeiter = new Zustaendigkeit { KanzleiNr = KanzleiTopfId, MitarbeiterNr = X.I(b, "Mitarbeiter") };
            return esp;
        }

        /// <summary>
        /// Speichert den Einspruch (ein neuer bekommt die nächste Nummer und den Status 1) samt seinem Elster-Auftrag;
        /// einen, dessen Nummer die Kanzlei nicht (mehr) führt, nicht.
        /// </summary>
        public int Store(IeEinspruch einspruch, bool mitSperre)
        {
            var esp = einspruch as Einspruch;
            if (esp == null || esp.EinspruchsNr != 0 && EinspruchElement(esp.EinspruchsNr) == null)
                return 1;
            if (esp.EinspruchsNr == 0)
            {
                esp.Nr = _e.Elements("Einspruch").Select(x => X.I(x, "EinspruchsNr")).DefaultIfEmpty(0).Max() + 1;
                if (esp.Einspruchstatus == "0")
                    esp.Einspruchstatus = "1";
            }
            if (esp.Auftrag != null)
                new AuftragContainer(_lib).Ablegen((Auftrag)esp.Auftrag, esp);
            var alt = EinspruchElement(esp.EinspruchsNr);
            if (alt != null)
                alt.ReplaceWith(esp.Schreiben());
            else
                _e.Add(esp.Schreiben());
            _lib.Speichern();
            return 0;
        }

        public int Delete(int einspruchsNr)
        {
            var e = EinspruchElement(einspruchsNr);
            if (e == null)
                return 1;
            var guid = (string)e.Attribute("GUIDVerarbeitung");
            _lib.Daten.Doc.Root.Elements("Auftrag").Where(a => (string)a.Attribute("Guid") == guid).Remove();
            e.Remove();
            _lib.Speichern();
            return 0;
        }

        /// <summary>Selektion: durch ";" getrennte Angaben "Feld=Wert" über die gespeicherten Felder, z.B. "MandantNr=10001;Einspruchstatusinfo=Keiner"; leer = alle.</summary>
        public void GetEinsprueche(string selektion, List<IeEinspruch> liste)
        {
            var bedingungen = (selektion ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split('='));
            foreach (var e in _e.Elements("Einspruch"))
            {
                if (bedingungen.All(b => b.Length == 2 && (string)e.Attribute(b[0].Trim()) == b[1].Trim()))
                    liste.Add(Einspruch.Lesen(e, _lib));
            }
        }

        /// <summary>Schreibt das Anschreiben an das Finanzamt als Textdatei in den Ordner "Anschreiben" neben der Datendatei.</summary>
        public int GenerateAnschreiben(IeEinspruch einspruch, string vorlage)
        {
            if (einspruch == null || einspruch.EinspruchsNr == 0)
                return 1;
            var mdt = _lib.GetMandant((uint)einspruch.MandantNr);
            var adr = GetAdresse((uint)einspruch.KanzleiStandortNr) ?? new Adresse();
            var sb = new StringBuilder();
            sb.AppendLine(KanzleiName).AppendLine(adr.StrasseOhneHausNr + " " + adr.Hausnummer).AppendLine(adr.Plz + " " + adr.Ort).AppendLine();
            sb.AppendLine("An das Finanzamt " + einspruch.Finanzamt).AppendLine();
            sb.AppendLine("Steuernummer: " + einspruch.Steuernummer);
            sb.AppendLine("Mandant: " + (mdt == null ? einspruch.MandantNr.ToString() : mdt.GetKurzbezeichnung())).AppendLine();
            sb.AppendFormat(CultureInfo.InvariantCulture, "Einspruch gegen den Bescheid über {0} {1} vom {2:dd.MM.yyyy}", einspruch.Verwaltungsakt,
                einspruch.Veranlagungsjahr, einspruch.Bescheiddatum).AppendLine().AppendLine();
            sb.AppendLine("Gegen den oben genannten Bescheid legen wir namens und im Auftrag unseres Mandanten Einspruch ein.");
            if (einspruch.AussetzungVollziehung == eEinspruchAussetzungstyp.true_)
                sb.AppendLine("Zugleich beantragen wir die Aussetzung der Vollziehung.");
            foreach (var b in einspruch.Begruendungen)
                sb.AppendLine().AppendLine(b.Schlagwort).AppendLine(b.Text);
            var ordner = Path.Combine(Path.GetDirectoryName(_lib.Daten.Pfad), "Anschreiben");
            Directory.CreateDirectory(ordner);
            File.WriteAllText(Path.Combine(ordner, string.Format("Einspruch_{0}_{1}.txt", KanzleiTopfId, einspruch.EinspruchsNr)), sb.ToString(), Encoding.UTF8);
            return 0;
        }
    }

    internal class Einspruch : IeEinspruch
    {
        internal int Nr;
        public int EinspruchsNr { get { return Nr; } }
        private uint _kanzleiNr;
        public uint KanzleiNr { get { return _kanzleiNr; } set { ResourceConnection.AktuelleKanzlei = _kanzleiNr = value; } }
        public int KanzleiStandortNr { get; set; }
        public int MandantNr { get; set; }
        public int MandantId { get; set; }
        public string Projektname { get; set; }
        public eEinspruchType Verwaltungsakt { get; set; }
        public int Veranlagungsjahr { get; set; }
        public int? Zeitraum { get; set; }
        public DateTime? Stichdatum { get; set; }
        public DateTime? Bescheiddatum { get; set; }
        public DateTime? Einspruchsdatum { get; set; }
        public DateTime? Fristende { get; set; }
        public int FristenkontrollbuchNr { get; set; }
        public eEinspruchsAktenzeichentyp Aktenzeichentyp { get; set; }
        public string Steuernummer { get; set; }
        public string Finanzamt { get; set; }
        public eEinspruchsBeteiligte Einspruchsfuehrer { get; set; }
        public eEinspruchsAdressTyp EinspruchsfuehrerAdressTyp { get; set; }
        public eEinspruchsBeteiligte Emfangsbevollmaechtigter { get; set; }
        public eEinspruchsAdressTyp EmfangsbevollmaechtigterAdressTyp { get; set; }
        public eEinspruchAussetzungstyp AussetzungVollziehung { get; set; }
        public List<IBegruendung> Begruendungen { get; private set; } = new List<IBegruendung>();
        public string Einspruchstatus { get; set; }
        public eEinspruchMerker Einspruchstatusinfo { get; set; }
        public IZustaendigkeit Mitarbeiter { get; set; }
        public IZustaendigkeit Hauptansprechpartner { get; set; }
        public IZustaendigkeit Partner { get; set; }
        public Guid? GUIDVerarbeitung { get; set; }
        public string TransferTicket { get; set; }
        public IAuftrag Auftrag { get; set; }

        public void Dispose() { }

        public object Clone()
        {
            var kopie = (Einspruch)MemberwiseClone();
            kopie.Begruendungen = new List<IBegruendung>(Begruendungen);
            return kopie;
        }

        private static readonly string[] Zustaendige = { "Mitarbeiter", "Hauptansprechpartner", "Partner" };

        /// <summary>Einfache Felder als Attribute (invariant), Zuständige und Begründungen als Kindelemente.</summary>
        internal XElement Schreiben()
        {
            var e = new XElement("Einspruch", new XAttribute("EinspruchsNr", Nr));
            foreach (var p in typeof(Einspruch).GetProperties().Where(p => p.CanWrite))
            {
                var v = p.GetValue(this);
                if (v is IZustaendigkeit)
                    e.Add(new XElement(p.Name, new XAttribute("KanzleiNr", ((IZustaendigkeit)v).KanzleiNr), new XAttribute("MitarbeiterNr", ((IZustaendigkeit)v).MitarbeiterNr)));
                else if (v != null && !(v is IAuftrag) && !(v is List<IBegruendung>))
                    e.SetAttributeValue(p.Name, v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd") : Convert.ToString(v, CultureInfo.InvariantCulture));
            }
            foreach (var b in Begruendungen)
                e.Add(new XElement("Begruendung", new XAttribute("Schlagwort", b.Schlagwort ?? ""), b.AdV == null ? null : new XAttribute("AdV", b.AdV), b.Text));
            return e;
        }

        internal static Einspruch Lesen(XElement e, BoLibrary lib)
        {
            var esp = new Einspruch { Nr = X.I(e, "EinspruchsNr") };
            foreach (var p in typeof(Einspruch).GetProperties().Where(p => p.CanWrite))
            {
                var a = e.Attribute(p.Name);
                var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (a != null)
                    p.SetValue(esp, t.IsEnum ? Enum.Parse(t, a.Value) : t == typeof(Guid) ? Guid.Parse(a.Value) : Convert.ChangeType(a.Value, t, CultureInfo.InvariantCulture));
            }
            foreach (var z in Zustaendige.Select(n => e.Element(n)).Where(z => z != null))
                typeof(Einspruch).GetProperty(z.Name.LocalName).SetValue(esp, new Zustaendigkeit { KanzleiNr = (uint)X.I(z, "KanzleiNr"), MitarbeiterNr = X.I(z, "MitarbeiterNr") });
            esp.Begruendungen.AddRange(e.Elements("Begruendung").Select(b => new Begruendung { Schlagwort = X.S(b, "Schlagwort"), Text = b.Value, AdV = (bool?)b.Attribute("AdV") }));
            if (esp.GUIDVerarbeitung != null)
                esp.Auftrag = AuftragContainer.Lesen(lib, esp.GUIDVerarbeitung.Value);
            return esp;
        }
    }

    internal class Auftrag : IAuftrag
    {
        internal Guid Guid = Guid.NewGuid();
        internal ProjektSachgebiet Sachgebiet;
        internal int Iid, MandantNr, Jahr;
        public string Auftragsname { get; set; }
        public Dictionary<uint, string> DataString { get; set; } = new Dictionary<uint, string>();
        public Dictionary<uint, Tuple<byte[], byte[]>> VerarbAuftragData { get; set; } = new Dictionary<uint, Tuple<byte[], byte[]>>();
        public DateTime AuftragDatum { get; set; }
        public AuftragStatus Status { get; set; }
    }

    /// <summary>Die Elster-Aufträge (Elemente "Auftrag" der Datendatei) und ihre Prüfung.</summary>
    internal class AuftragContainer : IAuftragContainer, IAuftragValidator
    {
        private readonly BoLibrary _lib;
        internal AuftragContainer(BoLibrary lib) { _lib = lib; }

        public IAuftrag AddNewAuftrag(ProjektSachgebiet sachgebiet, int iid, int mandantNr, int jahr)
        {
            return new Auftrag { Sachgebiet = sachgebiet, Iid = iid, MandantNr = mandantNr, Jahr = jahr, AuftragDatum = DateTime.Now };
        }

        /// <summary>Legt den Auftrag ab, ersetzt den bisherigen Auftrag des Einspruchs und trägt ihn dort ein.</summary>
        public int SaveAuftrag(IAuftrag auftrag, IeEinspruch einspruch)
        {
            var a = auftrag as Auftrag;
            if (a == null || einspruch == null)
                return 1;
            Ablegen(a, einspruch);
            _lib.Speichern();
            return 0;
        }

        internal void Ablegen(Auftrag a, IeEinspruch einspruch)
        {
            var root = _lib.Daten.Doc.Root;
            foreach (var g in new[] { einspruch.GUIDVerarbeitung, a.Guid }.Where(g => g != null))
                root.Elements("Auftrag").Where(e => (string)e.Attribute("Guid") == g.ToString()).Remove();
            root.Add(new XElement("Auftrag", new XAttribute("Guid", a.Guid), new XAttribute("Name", a.Auftragsname ?? ""),
                new XAttribute("Sachgebiet", a.Sachgebiet), new XAttribute("Iid", a.Iid), new XAttribute("MandantNr", a.MandantNr), new XAttribute("Jahr", a.Jahr),
                new XAttribute("Datum", a.AuftragDatum.ToString("yyyy-MM-dd")), new XAttribute("Status", a.Status),
                a.DataString.Select(d => new XElement("Data", new XAttribute("Id", d.Key), d.Value)),
                a.VerarbAuftragData.Select(d => new XElement("Verarb", new XAttribute("Id", d.Key), Convert.ToBase64String(d.Value.Item1)))));
            einspruch.GUIDVerarbeitung = a.Guid;
        }

        internal static Auftrag Lesen(BoLibrary lib, Guid guid)
        {
            var e = lib.Daten.Doc.Root.Elements("Auftrag").FirstOrDefault(a => (string)a.Attribute("Guid") == guid.ToString());
            if (e == null)
                return null;
            return new Auftrag
            {
                Guid = guid, Auftragsname = X.S(e, "Name"), Sachgebiet = (ProjektSachgebiet)Enum.Parse(typeof(ProjektSachgebiet), X.S(e, "Sachgebiet")),
                Iid = X.I(e, "Iid"), MandantNr = X.I(e, "MandantNr"), Jahr = X.I(e, "Jahr"), AuftragDatum = X.Dt(e, "Datum").Value,
                Status = (AuftragStatus)Enum.Parse(typeof(AuftragStatus), X.S(e, "Status")),
                DataString = e.Elements("Data").ToDictionary(d => (uint)X.I(d, "Id"), d => d.Value),
                VerarbAuftragData = e.Elements("Verarb").ToDictionary(d => (uint)X.I(d, "Id"), d => Tuple.Create(Convert.FromBase64String(d.Value), (byte[])null))
            };
        }

        /// <summary>Bundeseinheitliche Steuernummer (13 Stellen): Finanzamtsnummer, eine 0, die letzten 8 Ziffern der Steuernummer.</summary>
        public string BuildBundesSteuernummer(string finanzamt, string steuernummer)
        {
            var ziffern = Regex.Replace(steuernummer ?? "", "[^0-9]", "");
            if (ziffern.Length == 13 || ziffern.Length < 8)
                return ziffern;
            return finanzamt + "0" + ziffern.Substring(ziffern.Length - 8);
        }

        /// <summary>
        /// Prüft, was der Auftrag braucht: Empfänger, Einspruchs-XML (Version 6) mit Beteiligten, Aktenzeichen,
        /// Verwaltungsakt und Begründung. Jeder Mangel wird als Fehler (Schwere 2) mit '$/Feld$' gemeldet;
        /// Rückgabe -1 bei Fehlern, sonst 0.
        /// </summary>
        public int ValidateElsterAuftrag(IAuftrag auftrag, List<Tuple<int, int, string>> fehler, bool vorschau)
        {
            Action<string> melde = s => fehler.Add(Tuple.Create(-1, 2, s));
            string fa;
            if (!auftrag.DataString.TryGetValue(1033, out fa) || !Regex.IsMatch(fa ?? "", @"^\d{4}$"))
                melde("Der Wert '$/Finanzamt$' muss eine vierstellige Finanzamtsnummer sein.");
            Tuple<byte[], byte[]> daten;
            if (!auftrag.VerarbAuftragData.TryGetValue(1, out daten))
            {
                melde("Die Nutzdaten des Auftrags fehlen.");
                return -1;
            }
            var root = XElement.Parse(Encoding.GetEncoding("ISO-8859-15").GetString(daten.Item1));
            if (root.Name != "Einspruch" || X.S(root, "version") != "6")
                melde("Die Nutzdaten sind kein Einspruch der Version 6.");
            int n = 0;
            foreach (var b in root.Elements().Where(e => e.Name == "Einspruchsfuehrer" || e.Name == "Empfangsbevollmaechtigter"))
            {
                var pfad = "/" + b.Name.LocalName + (b.Name == "Einspruchsfuehrer" ? "[" + ++n + "]" : "");
                if (string.IsNullOrWhiteSpace((string)b.Element("Name")))
                    melde(string.Format("Der Wert '${0}/Name$' darf nicht leer sein.", pfad));
                if (b.Element("Ort") == null && b.Element("PostfachOrt") == null)
                    melde("Die Anschrift ist unvollständig.\t" + pfad.Substring(1) + "_Ort");
                else if (b.Element("Postfach") != null && string.IsNullOrWhiteSpace((string)b.Element("Postfach")))
                    melde(string.Format("Der Wert '${0}/Postfach$' darf nicht leer sein.", pfad));
            }
            if (n == 0)
                melde("Der Wert '$/Einspruchsfuehrer/Name$' darf nicht leer sein.");
            var stnr = (string)root.Element("Steuernummer");
            if (stnr != null && (!Regex.IsMatch(stnr, @"^\d{13}$") || !stnr.StartsWith(fa ?? "")))
                melde("Der Wert '$/Steuernummer$' ist keine gültige Steuernummer des Finanzamts.");
            foreach (var az in new[] { "Einheitswertaktenzeichen", "Bedarfsbewertungsaktenzeichen" })
                if (root.Element(az) != null && !Regex.IsMatch((string)root.Element(az), @"^\d+$"))
                    melde(string.Format("Der Wert '$/{0}$' ist ungültig.", az));
            var va = root.Element("Verwaltungsakt") ?? new XElement("Verwaltungsakt");
            if (((string)va.Element("VaId") ?? "0") == "0")
                melde("Der Wert '$/Verwaltungsakt/VaId$' darf nicht leer sein.");
            var jahr = (string)va.Element("Jahr");
            if (jahr != null && !Regex.IsMatch(jahr, @"^(19|20)\d\d$"))
                melde("Der Wert '$/Verwaltungsakt/Jahr$' (Veranlagungsjahr) ist ungültig.");
            var zeitraum = (string)va.Element("Zeitraum");
            if (zeitraum != null && !Regex.IsMatch(zeitraum, "^(0[1-9]|1[0-2]|4[1-4])$"))
                melde("Der Wert '$/Verwaltungsakt/Zeitraum$' ist ungültig.");
            DateTime datum;
            foreach (var d in new[] { "Datum", "Stichtag" }.Where(d => va.Element(d) != null || d == "Datum"))
                if (!DateTime.TryParseExact((string)va.Element(d) ?? "", "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out datum) || datum > DateTime.Today)
                    melde(string.Format("Der Wert '$/Verwaltungsakt/{0}$' ist kein gültiges Datum.", d == "Datum" ? "Bescheiddatum" : d));
            if (!va.Elements("Begruendung").Any(b => !string.IsNullOrWhiteSpace((string)b.Element("Text"))))
                melde("Der Wert '$/Verwaltungsakt/Begruendung$' fehlt. Bitte geben Sie eine Begründung an.");
            return fehler.Count > 0 ? -1 : 0;
        }
    }
}
