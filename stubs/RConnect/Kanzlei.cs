// Stand-in for the office back end of the accounting system's API (RConnect.Definitions, .Kanzlei,
// .Enums) as eEinspruch calls it: offices with locations, staff and the objection container,
// clients with contacts and addresses, the ELSTER order container and its validator.
// Only the members the callers use; the work is done in KanzleiDaten.cs.
using System;
using System.Collections.Generic;
using RConnect.Definitions.Enums;
using RConnect.Definitions.Kanzlei;

namespace RConnect.Definitions
{
    public partial interface IBOLibrary
    {
        Implementierung SourceType { get; }
        IKanzlei GetKanzlei(uint kanzleiNr);
        List<IKanzlei> GetKanzleiListe();
        IMandant GetMandant(uint mandantNr);
        IMandant GetMandantById(int mandantId);
        Mitarbeiter GetMitarbeiter(uint kanzleiNr, uint mitarbeiterNr);
        IGlobalDataFactory GetGlobalDataFactory();
    }

    public partial interface IMandant
    {
        int MandantId { get; }
        string GetKurzbezeichnung();
        IMandantenDaten GetMandantenInterface();
    }

    public partial interface IMandantenDaten
    {
        MandantenType MandantTyp { get; }
        List<SteuernummerFinanzamt> SteuernummerFinanzamtListe { get; }
        IKontakt GetKontaktInterface(KontaktType typ);
    }

    public partial interface IKontakt
    {
        bool IsPerson { get; }
        bool IsFirma { get; }
        IKontaktFirma FirmenDaten { get; }
    }

    public partial interface IKontaktPerson
    {
        string SteuerIdentnummer { get; }
        string Name { get; }
        string Vorname { get; }
        string AkadGrad { get; }
    }

    public partial interface IKontaktFirma
    {
        string Bezeichnung { get; }
    }

    public partial class Adresse
    {
        public string Landkuerzel { get; set; }
        public string StrasseOhneHausNr { get; set; }
        public string Hausnummer { get; set; }
        public string Hausnummerzusatz { get; set; }
        public string Adressergaenzung { get; set; }
        public string Postfach { get; set; }
        public string PlzPostfach { get; set; }
        public string PlzGrossempfaenger { get; set; }
    }

    public partial class Mitarbeiter
    {
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string Kurzbezeichnung { get; set; }
    }

    public partial class SteuernummerFinanzamt
    {
        public string Finanzamt { get; set; }
        public string Steuernummer { get; set; }
    }

    public partial interface IGlobalDataFactory
    {
        IAuftragContainer GetAuftragContainer();
    }

    public partial interface IAuftrag
    {
        string Auftragsname { get; set; }
        Dictionary<uint, string> DataString { get; set; }
        Dictionary<uint, Tuple<byte[], byte[]>> VerarbAuftragData { get; set; }
        DateTime AuftragDatum { get; set; }
        AuftragStatus Status { get; set; }
    }

    public partial interface IAuftragContainer
    {
        IAuftrag AddNewAuftrag(ProjektSachgebiet sachgebiet, int iid, int mandantNr, int jahr);
    }

    public partial interface IAuftragValidator
    {
        int ValidateElsterAuftrag(IAuftrag auftrag, List<Tuple<int, int, string>> fehler, bool vorschau);
        int SaveAuftrag(IAuftrag auftrag, IeEinspruch einspruch);
        string BuildBundesSteuernummer(string finanzamt, string steuernummer);
    }
}

namespace RConnect.Definitions.Enums
{
    public enum Implementierung { Client, Server }
    public enum MandantenType { Unbekannt, NatuerlichePerson, Personengesellschaft, Kapitalgesellschaft }
    public enum KontaktType { KanzleiAllgemein, BusinessPartner, Privat }
    public enum AuftragStatus { NichtAktiv, Aktiv }
}

namespace RConnect.Definitions.Kanzlei
{
    public enum eEinspruchType
    {
        Keiner, Einkommensteuer, Einheitswert, Erbschaft, Freistellung, Schenkung, Körperschaftsteuer, Kapitalertragsteuer,
        Vollstreckung, Lohnsteuer, Freibetrag, Umsatzsteuer, Grundsteuer, Grunderwerbsteuer
    }
    public enum eEinspruchsBeteiligte { Keiner, Kanzlei, Mandanten, Partner, Beide, GesamtesSteuernummernKreis }
    public enum eEinspruchsAktenzeichentyp { Steuernummer, einheitswert, bedarfsbewertung }
    public enum eEinspruchAussetzungstyp { false_, true_, versagt_ }
    public enum eEinspruchsAdressTyp { Hausanschrift, PostfachAnschrift, GrossempfängerAnschrift }
    public enum eEinspruchMerker { Keiner, Erledigt }

    public partial interface IKanzlei : IDisposable
    {
    }

    public partial interface IKanzlei2 : IKanzlei
    {
        uint Nr { get; }
        uint KanzleiTopfId { get; }
        int? KanzleiId { get; }
        string KanzleiName { get; }
        uint AktuelleStandortNummer { get; }
        IEnumerable<Tuple<string, uint>> GetStandortListe();
        Adresse GetAdresse(uint standortNr);
        IeEinspruchContainer GetEinspruchsContainer();
    }

    public partial interface IeEinspruchContainer
    {
        IeEinspruch GetEinspruch(int einspruchsNr, bool neuAnlegen);
        IeEinspruch GetEinspruchFromBescheid(int fristenkontrollbuchNr, bool neuAnlegen);
        int Store(IeEinspruch einspruch, bool mitSperre);
        int Delete(int einspruchsNr);
        void GetEinsprueche(string selektion, List<IeEinspruch> liste);
        int GenerateAnschreiben(IeEinspruch einspruch, string vorlage);
    }

    public partial interface IZustaendigkeit
    {
        uint KanzleiNr { get; }
        int MitarbeiterNr { get; }
    }

    public partial class Zustaendigkeit : IZustaendigkeit
    {
        public uint KanzleiNr { get; set; }
        public int MitarbeiterNr { get; set; }
    }

    public partial interface IBegruendung
    {
        string Schlagwort { get; }
        string Text { get; }
        bool? AdV { get; }
    }

    public partial class Begruendung : IBegruendung
    {
        public string Schlagwort { get; set; }
        public string Text { get; set; }
        public bool? AdV { get; set; }
    }

    /// <summary>Ein Einspruch; Clone gibt eine unabhängige Kopie (für die Prüfung im Hintergrund).</summary>
    public partial interface IeEinspruch : IDisposable, ICloneable
    {
        int EinspruchsNr { get; }
        uint KanzleiNr { get; set; }
        int KanzleiStandortNr { get; set; }
        int MandantNr { get; set; }
        int MandantId { get; set; }
        string Projektname { get; set; }
        eEinspruchType Verwaltungsakt { get; set; }
        int Veranlagungsjahr { get; set; }
        int? Zeitraum { get; set; }
        DateTime? Stichdatum { get; set; }
        DateTime? Bescheiddatum { get; set; }
        DateTime? Einspruchsdatum { get; set; }
        DateTime? Fristende { get; set; }
        int FristenkontrollbuchNr { get; set; }
        eEinspruchsAktenzeichentyp Aktenzeichentyp { get; set; }
        string Steuernummer { get; set; }
        string Finanzamt { get; set; }
        eEinspruchsBeteiligte Einspruchsfuehrer { get; set; }
        eEinspruchsAdressTyp EinspruchsfuehrerAdressTyp { get; set; }
        eEinspruchsBeteiligte Emfangsbevollmaechtigter { get; set; }
        eEinspruchsAdressTyp EmfangsbevollmaechtigterAdressTyp { get; set; }
        eEinspruchAussetzungstyp AussetzungVollziehung { get; set; }
        List<IBegruendung> Begruendungen { get; }
        string Einspruchstatus { get; set; }
        eEinspruchMerker Einspruchstatusinfo { get; set; }
        IZustaendigkeit Mitarbeiter { get; set; }
        IZustaendigkeit Hauptansprechpartner { get; set; }
        IZustaendigkeit Partner { get; set; }
        Guid? GUIDVerarbeitung { get; set; }
        string TransferTicket { get; set; }
        IAuftrag Auftrag { get; set; }
    }
}
