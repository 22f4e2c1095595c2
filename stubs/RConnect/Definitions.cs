// Stand-in for the accounting system's API (RConnect.Definitions): connection, lock, clients,
// projects, contacts. Only the members the callers use. Types are partial so that further parts
// (e.g. 010's back office) add their members in files of their own.
using System;
using System.Collections;
using System.Collections.Generic;

namespace RConnect.Definitions
{
    public static partial class ResourceConnection
    {
        public enum ConnectionType
        {
            Database,
            Akte,
            Remote
        }

        public static ConnectionType? CurrentConnectionType { get; private set; }

        /// <summary>
        /// Der Ersatz kennt nur die lokale Datenbank (die Datendatei der Buchhaltung).
        /// </summary>
        public static ConnectionType DetectConnectionType()
        {
            CurrentConnectionType = ConnectionType.Database;
            return CurrentConnectionType.Value;
        }

        public static IBOLibrary ConnectToLibrary(ConnectionType type, string user, string pw)
        {
            return new BoLibrary(Buchhaltung.Laden(Buchhaltung.DatenDatei));
        }
    }

    public partial interface IBOLibrary : IDisposable
    {
        bool IsOpen();
        void Close();
        IContext Lock();
        void UnLock();
        IMandant GetMandant(uint mandantNr, bool isKanzlei);
        IMandanten GetMandanten(bool isKanzlei);
    }

    public partial interface IContext : IDisposable
    {
        void ReleaseAll();
    }

    public partial interface IMandanten : IEnumerable, IDisposable
    {
    }

    public partial interface IMandant : IDisposable
    {
        uint MandantNr { get; }
        bool IsKanzlei();
        IProject GetProject(ProjektSachgebiet sachgebiet, int nummer);
        Fibu.Auswertungskreis GetAuswertungskreisHandelsbilanz(DateTime stichtag);
        Fibu.Auswertungskreis GetAuswertungskreisSteuerbilanz(DateTime stichtag);
        ICollection<Fibu.Buchungskreis> LoadBuchungskreise(DateTime stichtag);
        ICollection<Fibu.Auswertungskreis> LoadAuswertungskreise();
    }

    public partial interface IProject : IDisposable
    {
        bool IsAbstract { get; }
    }

    public enum ProjektSachgebiet
    {
        psFibu,
        psKOST,
        REWE,
        ProjektSG_Anlagenbuchhaltung,
        Rechnungswesen,
        MonatsJahr,
        Einkommensteuer,
        Steuerrecht,
        ESt_allg,
        ErSt,
        Projekte,
        Grundsteuer
    }

    public partial interface IKontakt : IDisposable
    {
        IKontaktPerson PersonDaten { get; }
        string Name { get; }
        string Name2 { get; }
        string Name3 { get; }
        string Name4 { get; }
        List<Adresse> Adresse { get; }
        List<Kommunikation> Kommunikation { get; }
    }

    public partial interface IKontaktPerson : IDisposable
    {
        string Anrede { get; }
    }

    public partial class Adresse
    {
        public string Land { get; set; }
        public string Bundesland { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Strasse { get; set; }
    }

    public partial class Kommunikation
    {
        public Enums.KommunikationsTyp Typ { get; set; }
        public bool Bevorzugt { get; set; }
        public string Nummer { get; set; }
    }
}

namespace RConnect.Definitions.Enums
{
    public enum KommunikationsTyp
    {
        Telefon,
        Emailadresse,
        Email = Emailadresse
    }
}
