namespace Dorrinex.EnterpriseManager.Foundation.Plugin
{
    /// <summary>
    /// Eine Datenbank: aus der db.cfg einer Installation oder ein eigener Eintrag (IsCustom).
    /// </summary>
    public class DatenbankInfo
    {
        /// <summary>Logischer Name der Datenbank.</summary>
        public string Name { get; set; }

        public string CustomName { get; set; }

        /// <summary>Name des Abschnitts in der db.cfg.</summary>
        public string DbCfgName { get; set; }

        public string ServerName { get; set; }

        /// <summary>Pfad der Datenbank aus Sicht des Servers.</summary>
        public string ServerPfad { get; set; }

        /// <summary>Pfad, unter dem dieser Rechner die Datenbank erreicht.</summary>
        public string AccessPfad { get; set; }

        public string DatenPfad { get; set; }

        public bool IsActivated { get; set; }

        public bool IsCustom { get; set; }
    }

    public class ServerInfo
    {
        public string Name { get; set; }

        public string Address { get; set; }

        public string CustomName { get; set; }

        public bool IsActivated { get; set; }

        public bool IsCustom { get; set; }
    }
}
