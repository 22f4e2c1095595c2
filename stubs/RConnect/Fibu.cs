// Stand-in for the accounting system's bookkeeping API (RConnect.Definitions.Fibu): fiscal years,
// accounts, postings, open items, action journal, BWA. Only the members the callers use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace RConnect.Definitions.Fibu
{
    public enum WirtschaftsjahrTyp { wtNormal, wtPlanjahr }
    public enum KontoArt { kaSach, kaDebitor, kaKreditor }
    public enum KontoBilanzBereichV2 { kbNone, kbAktiva, kbPassiva, kbAufwand, kbErtrag }
    public enum Buchungsherkunft { bhDialog, bhImport, bhZahllauf, bhKreditorenrechnung }
    public enum Buchungsart { baNormal, baEroeffnung, baAbschluss }
    public enum KostRelevanzTyp { krKeine, krTK1, krTK2 }
    public enum Zahlstatus { zsOffen, zsTeilbezahlt, zsBezahlt }
    public enum BilanzierungsArt { baHandelsbilanz, baSteuerbilanz }
    public enum TargetTopic { ttgalle }
    public enum SynchronizationTopic { stFibu }
    public enum SynchronizationVariant { veAlle, veNeu }
    public enum PositionsArt { paZeile, paSumme, paUeberschrift }

    public partial interface IFibuProject : IProject, IEnumerable
    {
        IWirtschaftsjahr GetLastWJ();
        IWirtschaftsjahr GetWJ(DateTime datum);
        IFibuActionJournalManager GetFibuActionJournalManager();
        ICollection<Auswertungskreis> GetAuswertungskreise(TargetTopic topic);
        IOPs GetOPs();
    }

    public partial interface IControllingProject : IProject
    {
        int AnzahlWJ { get; }
        ControllingWJ GetWJAt(int index);
        int AnzahlKostkreise { get; }
        Kostkreis GetKostkreisAt(int index);
    }

    public partial interface IWirtschaftsjahr : IDisposable
    {
        WirtschaftsjahrTyp Typ { get; }
        DateTime Beginn { get; }
        DateTime Ende { get; }
        int AktuellePeriode { get; }
        IKontenrahmen GetKontenrahmen();
        bool HasOPVerwaltung();
        AbcAnalyseEinstellung GetAbcAnalyseEinstellung();
        IKonten GetSachkonten();
        IKonten GetDebitorkonten();
        IKonten GetKreditorkonten();
        IKonto GetKonto(int nummer);
        IBuchungen GetBuchungen();
        object LoadInfo(BwaInfoParameter parameter);
    }

    public partial interface IKontenrahmen : IDisposable
    {
        int Nummer { get; }
        int UrsprungsKontenrahmenNr { get; }
        string Bezeichnung { get; }
        IEnumerable<Gruppensumme> GetGruppensummen();
    }

    public partial interface IKonten : IEnumerable, IDisposable { }

    public partial interface IKonto : IDisposable
    {
        int Nummer { get; }
        string Kurzbezeichnung { get; }
        string Langbezeichnung { get; }
        KontoArt KontoArt { get; }
        IWirtschaftsjahr GetWJ();
        Guid GetCreateKontoGuid(bool create);
        ISachKonto GetSachKonto();
        IPersKonto GetPersKonto();
    }

    public partial interface ISachKonto : IDisposable
    {
        bool IsFinanzkonto();
        bool IsSteuerkonto();
        KontoBilanzBereichV2 GetBilanzBereichSimple();
    }

    public partial interface IPersKonto : IDisposable
    {
        IKontakt GetKontakt();
    }

    public partial interface IBuchungen : IEnumerable, IDisposable { }

    public partial interface IBuchung : IEnumerable, IDisposable
    {
        int BuchungsNr { get; }
        int BuchungsJahr { get; }
        int BuchungsMonat { get; }
        int BuchungskreisNr { get; }
        DateTime BelegDatum { get; }
        bool IsABBuchung { get; }
        bool IsStornoBuchung { get; }
        bool IsAufhebungSteuerschluesselAutomatik { get; }
        bool IsBuchungOhneWarenumsatz { get; }
        int BuchungsschluesselNr { get; }
        Buchungsherkunft Herkunft { get; }
        string Herkunftstext { get; }
        Buchungsart Art { get; }
        string AnlageBenutzer { get; }
        string LetzteAenderungBenutzer { get; }
        DateTime? AnlageDatum { get; }
        DateTime? LetzteAenderungDatum { get; }
        IEnumerable<string> Beleglinks { get; }
        Guid GetCreateBuchungsGuid(bool create);
        Guid GetReceiptId();
        string GetFreiesFeldKategorie();
        string GetFreiesFeld(int nummer);
    }

    public partial interface IBuchungsDetail : IDisposable
    {
        int KontoNr { get; }
        int GegenKontoNr { get; }
        int UnterKontoNr { get; }
        string BelegNr1 { get; }
        string BelegNr2 { get; }
        decimal Betrag { get; }
        int SteuerschluesselNr { get; }
        string Buchungstext { get; }
        string UStId { get; }
        string AbweichenderSortierschluessel { get; }
        bool IsBrutto();
        bool IsKostRelevant();
        Guid GetCreateBuchungsDetailId(bool create);
        List<IKostAufteilung> GetKostaufteilungen(int kostRelevanzTyp);
    }

    public partial interface IKostAufteilung : IDisposable
    {
        int Kostenstelle { get; }
        decimal Betrag { get; }
        decimal Menge { get; }
    }

    public partial interface IOPs : IEnumerable, IDisposable
    {
        void SetFilter(OPFilter filter);
    }

    public partial interface IOP : IDisposable
    {
        IBuchungsDetail GetBuchungsDetail();
        IBuchung GetBuchung();
        DateTime GetDatumLetzteMahnung(int stufe);
        int Mahnstufe { get; }
        bool IsMahnungGesperrt(DateTime stichtag);
        Zahlstatus Zahlstatus { get; }
        decimal GetRestbetragProBelegNr1();
        DateTime GetErrechneteFaelligkeit();
        int BuchungsdatumJahr { get; }
        int BuchungsdatumMonat { get; }
        int KontoNr { get; }
    }

    public partial interface IFibuActionJournalManager : IDisposable
    {
        bool IsLockedForSynchronization(SynchronizationTopic topic);
        bool IsActionJournalActive(SynchronizationTopic topic, ActionJournalCriteria.ObjectType objectType);
        int GetLastSyncStatus(SynchronizationTopic topic, ActionJournalCriteria.ObjectType objectType,
            ref DateTime sinceDate, ref DateTime untilDate, ref DateTime lastSyncDate, ref int lastSyncNanoSeconds);
        IFibuActionJournalContainer GetContainer(ActionJournalCriteria criteria);
    }

    public partial interface IFibuActionJournalContainer : IEnumerable, IDisposable { }

    public partial interface IFibuActionJournalEntry : IDisposable
    {
        ActionJournalCriteria.ActionType ActionType { get; }
        ActionJournalCriteria.ObjectType ObjectType { get; }
        Guid ObjectGuid { get; }
        bool TryGetKonto(ref IKonto konto);
        bool TryGetBuchung(ref IBuchung buchung);
    }

    public partial interface IBwaInfo : IDisposable
    {
        Auswertungsart GetAuswertungsart(string key);
        List<IBwaPosition> GetBwaPositionen(Auswertungsart art);
        IEnumerable<KontenInfo> GetKontenZurPosition(IBwaPosition position, Auswertungsart art);
    }

    public partial interface IBwaPosition
    {
        int Position { get; }
        string Bezeichnung { get; }
        PositionsArt PositionsArt { get; }
        bool BalkenGrafik { get; }
        bool Grafik { get; }
        bool GrafikVZUmkehren { get; }
        bool FormatBold { get; }
        bool FormatShaded { get; }
        bool ZeileNichtAndrucken { get; }
        IEnumerable<PositionsWert> Bilanzwerte { get; }
    }

    public partial class ActionJournalCriteria
    {
        public enum ObjectType { ojTransfer, ojKonto, ojDebitor, ojKreditor }
        public enum TimeStampFilterMode { TimeStampBeforeFilterLock }
        public enum ActionType { atAdd, atChange, atDelete }

        public ObjectType ObjektTypeCriteria { get; set; }
        public TimeStampFilterMode TimeStampFilterModeCriteria { get; set; }
        public DateTime TimeStamp { get; set; }
        public int TimeStampNanoSeconds { get; set; }
    }

    public partial class OPFilter
    {
        public bool Ausgeziffert { get; set; }
    }

    public partial class AbcAnalyseEinstellung
    {
        public decimal KreditorGruppeA { get; set; }
        public decimal KreditorGruppeB { get; set; }
        public decimal KreditorGruppeC { get; set; }
        public decimal KreditorGruppeD { get; set; }
        public bool KreditorBrutto { get; set; }
        public decimal DebitorGruppeA { get; set; }
        public decimal DebitorGruppeB { get; set; }
        public decimal DebitorGruppeC { get; set; }
        public decimal DebitorGruppeD { get; set; }
        public bool DebitorBrutto { get; set; }
    }

    public partial class Gruppensumme
    {
        public int NachKonto { get; set; }
        public string Bezeichnung { get; set; }
        public int VonKonto { get; set; }
        public int BisKonto { get; set; }
    }

    public partial class Buchungskreis
    {
        public int Nummer { get; set; }
        public string Bezeichnung { get; set; }
        public bool KostAnbindung { get; set; }
        public bool OPVerwaltung { get; set; }
        public bool UseColor { get; set; }
        public int RGBColor_Red { get; set; }
        public int RGBColor_Green { get; set; }
        public int RGBColor_Blue { get; set; }
    }

    public partial class Auswertungskreis
    {
        public int AuswertungskreisID { get; set; }
        public string Bezeichnung { get; set; }
        public BilanzierungsArt BilanzierungsArt { get; set; }
        public bool IsStartUp { get; set; }
        public bool IsStartUpBilanz { get; set; }
        public ICollection<Buchungskreis> Buchungskreise { get; set; } = new List<Buchungskreis>();
        public bool UseColor { get; set; }
        public int RGBColor_Red { get; set; }
        public int RGBColor_Green { get; set; }
        public int RGBColor_Blue { get; set; }
    }

    public partial class ControllingWJ : IDisposable
    {
        public bool Planjahr { get; set; }
        public DateTime Beginn { get; set; }
        public DateTime Ende { get; set; }
        public void Dispose() { }
    }

    public partial class Kostkreis
    {
        public int KostKreisNr { get; set; }
        internal List<Kostenstelle> Kostenstellen { get; } = new List<Kostenstelle>();

        public IEnumerable<Kostenstelle> GetKostenstellen(DateTime? stichtag)
        {
            return Kostenstellen;
        }
    }

    public partial class Kostenstelle
    {
        public bool Bereich { get; set; }
        public int Nummer { get; set; }
        public string Verantwortlicher { get; set; }
        internal string Bezeichnung { get; set; }
        internal string KurzBezeichnung { get; set; }
        public string GetBezeichnung() { return Bezeichnung; }
        public string GetKurzBezeichnung() { return KurzBezeichnung; }
    }

    public partial class BwaInfoParameter
    {
        public bool UnterKonten { get; set; }
        public int Periode { get; set; }
        public Auswertungskreis Auswertungskreis { get; set; }
        public List<uint> KumulierungsMandanten { get; set; } = new List<uint>();
        public int BwaRahmen { get; set; }
        public int BwaDichte { get; set; }
    }

    public partial class Auswertungsart
    {
        public string Bezeichnung { get; set; }
        public List<AuswertungSpaltendefinition> Spalten { get; set; } = new List<AuswertungSpaltendefinition>();
    }

    public partial class AuswertungSpaltendefinition
    {
        public string Ueberschrift1 { get; set; }
        public string Ueberschrift2 { get; set; }
        public string Ueberschrift3 { get; set; }
        public bool Grafik { get; set; }
    }

    public partial class PositionsWert
    {
        public decimal Betrag { get; set; }
    }

    public partial class KontenInfo
    {
        public bool IsUnterkonto { get; set; }
        public uint MandantNummer { get; set; }
        public int Konto { get; set; }
        public int Unterkonto { get; set; }
        public string Bezeichnung { get; set; }
        public IEnumerable<PositionsWert> Werte { get; set; }
    }
}
