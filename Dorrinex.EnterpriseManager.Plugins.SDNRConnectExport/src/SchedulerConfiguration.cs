namespace Dorrinex.EnterpriseManager.Plugins.SDNRConnectExport
{
    /// <summary>
    /// Inhalt der Datei config\rconnectexport.xml (XmlSerializer): welche Datenbanken welche
    /// RCONNECT-Exporttasks ausführen.
    /// </summary>
    public class SchedulerConfiguration
    {
        /// <summary>
        /// DORRINEX-Installationspfad
        /// </summary>
        public string DorrinexPath { get; set; }

        /// <summary>
        /// Pfad zu den SDN-Protokolldateien
        /// </summary>
        public string LogfilePath { get; set; }

        /// <summary>
        /// Kundennummer aus der Lizenz
        /// </summary>
        public string Tenant { get; set; }

        public SchedulerConfigurationDatabase[] Database { get; set; }
    }

    public class SchedulerConfigurationDatabase
    {
        /// <summary>
        /// Zugriffspfad der Datenbank
        /// </summary>
        public string dbName { get; set; }

        /// <summary>
        /// Datenbankname (Alias) aus der db.cfg
        /// </summary>
        public string logicalName { get; set; }

        public Task[] Tasks { get; set; }
    }

    public class Task
    {
        public string Name { get; set; }

        public TaskProperty[] Properties { get; set; }
    }

    public class TaskProperty
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
