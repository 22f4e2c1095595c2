/*
 * Singleton that loads Einstellungen.xml when it is first used and saves the whole state again
 * after each change. The file holds the installations, the name of the current one and the global
 * configuration. Database and server lists come from each installation's db.cfg, not from the XML.
 * Whenever the current installation or a log path changes, CreateLogfileProviders must run before
 * Save, so that both providers reflect the new paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Dorrinex.EnterpriseManager.Foundation.LogManager;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Foundation.Framework
{
    /// <summary>
    /// Die Anwendung (Singleton): Installationen, aktuelle und globale Konfiguration,
    /// Protokollverwaltung. Gespeichert in Einstellungen.xml im Einstellungsordner, beim ersten
    /// Start angelegt.
    /// </summary>
    public class Application
    {
        /// <summary>
        /// Inhalt von Einstellungen.xml.
        /// </summary>
        public class Einstellungen
        {
            public List<Configuration> Konfigurationen { get; set; }

            public string AktuelleKonfiguration { get; set; }

            public GlobalConfiguration Global { get; set; }
        }

        /// <summary>
        /// Stays null until Instance is first read, and again after Restart.
        /// </summary>
        private static Application _instance;
        private Configuration _currentConfiguration;

        /// <summary>
        /// Ordner der Einstellungen (Installationen, globale und Plugin-Einstellungen).
        /// </summary>
        public static string SettingsDirectory { get; internal set; }

        static Application()
        {
            // The per-user application data folder, so each Windows user has separate settings.
            SettingsDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dorrinex", "EnterpriseManager");
        }

        public static Application Instance
        {
            get { return _instance ?? (_instance = new Application()); }
        }

        /// <summary>
        /// Verwirft die Instanz; die nächste liest die Einstellungen neu (wie ein Neustart).
        /// </summary>
        internal static void Restart()
        {
            // No state is saved here; the next Instance access rereads the file from disk.
            _instance = null;
        }

        private static string SettingsFile
        {
            get { return Path.Combine(SettingsDirectory, "Einstellungen.xml"); }
        }

        public static string GetDefaultLogFilePath()
        {
            return Path.Combine(SettingsDirectory, "Protokolle");
        }

        public List<Configuration> Configurations { get; private set; }

        public GlobalConfiguration GlobalConfig { get; private set; }

        public ModeManager ModeManager { get; private set; }

        /// <summary>Protokolle der aktuellen Installation.</summary>
        public LogfileProvider LogfileProvider { get; private set; }

        /// <summary>Protokolle im globalen Protokollpfad.</summary>
        public LogfileProvider GlobalLogfileProvider { get; private set; }

        /// <summary>
        /// Die gewählte Installation; das Setzen speichert die Einstellungen.
        /// </summary>
        public Configuration CurrentConfiguration
        {
            get { return _currentConfiguration; }
            // Order: deactivate the old installation, activate the new one and stamp LastUpdate,
            // add it to the list if it is new, rebuild the providers, and save. Setting null
            // leaves no installation active, and the installation log falls back to the default
            // folder.
            set
            {
                if (_currentConfiguration != null)
                {
                    _currentConfiguration.IsActive = false;
                }
                _currentConfiguration = value;
                if (value != null)
                {
                    value.IsActive = true;
                    value.LastUpdate = DateTime.Now;
                    if (!Configurations.Contains(value))
                    {
                        Configurations.Add(value);
                    }
                }
                CreateLogfileProviders();
                Save();
            }
        }

        /// <summary>Datenbanken der aktuellen Installation, danach die eigenen Einträge.</summary>
        public List<DatenbankInfo> AllDatabaseInfos
        {
            // A new list is built on every read, so changing it does not change the stored
            // entries.
            get
            {
                var infos = new List<DatenbankInfo>();
                if (_currentConfiguration != null)
                {
                    infos.AddRange(_currentConfiguration.DatenbankInfos);
                }
                infos.AddRange(GlobalConfig.DatenbankInfos);
                return infos;
            }
        }

        /// <summary>Server der aktuellen Installation, danach die eigenen Einträge.</summary>
        public List<ServerInfo> AllServerInfos
        {
            get
            {
                var infos = new List<ServerInfo>();
                if (_currentConfiguration != null)
                {
                    infos.AddRange(_currentConfiguration.ServerInfos);
                }
                infos.AddRange(GlobalConfig.ServerInfos);
                return infos;
            }
        }

        /// <summary>
        /// The defaults are set first, so a file whose lists or global section are missing still
        /// yields empty, non-null objects.
        /// </summary>
        private Application()
        {
            Configurations = new List<Configuration>();
            GlobalConfig = new GlobalConfiguration();
            ModeManager = new ModeManager();
            if (File.Exists(SettingsFile))
            {
                Einstellungen settings;
                using (var stream = File.OpenRead(SettingsFile))
                {
                    settings = (Einstellungen)new XmlSerializer(typeof(Einstellungen)).Deserialize(stream);
                }
                // A missing XML element deserializes as null; the ?? keeps the default here.
                Configurations = settings.Konfigurationen ?? Configurations;
                GlobalConfig = settings.Global ?? GlobalConfig;
                foreach (var configuration in Configurations)
                {
                    // DatenbankInfos and ServerInfos are not serialized, so each installation
                    // reads them again from its db.cfg.
                    configuration.CreateDatabseInfoList(false);
                }
                // The current installation is matched by Bezeichnung; with duplicates the first
                // one wins, and an unknown name leaves none selected. IsActive is not serialized
                // either, so it is restored here.
                _currentConfiguration = Configurations.FirstOrDefault(x => x.Bezeichnung == settings.AktuelleKonfiguration);
                if (_currentConfiguration != null)
                {
                    _currentConfiguration.IsActive = true;
                }
            }
            CreateLogfileProviders();
            // On first start the file is written with empty lists, so the next start takes the
            // load path above.
            if (!File.Exists(SettingsFile))
            {
                Save();
            }
        }

        private void CreateLogfileProviders()
        {
            // Without a current installation or its log path, the default Protokolle folder is
            // used with an empty database log path.
            if (_currentConfiguration != null && !string.IsNullOrEmpty(_currentConfiguration.LogFilePfad))
            {
                LogfileProvider = new LogfileProvider(_currentConfiguration.LogFilePfad, _currentConfiguration.DatabaseLogFilePath);
            }
            else
            {
                LogfileProvider = new LogfileProvider(GetDefaultLogFilePath(), "");
            }
            // The global provider is always rebuilt from GlobalConfig, even when only the
            // installation changed.
            GlobalLogfileProvider = new LogfileProvider(GlobalConfig.LogFilePfad, GlobalConfig.DatabaseLogFilePath);
        }

        /// <summary>
        /// Schreibt Installationen, aktuelle Installation und globale Einstellungen.
        /// </summary>
        public void Save()
        {
            // The folder is created before the file; File.Create replaces an existing file in
            // full.
            Directory.CreateDirectory(SettingsDirectory);
            var settings = new Einstellungen
            {
                Konfigurationen = Configurations,
                AktuelleKonfiguration = _currentConfiguration != null ? _currentConfiguration.Bezeichnung : null,
                Global = GlobalConfig
            };
            // File.Create replaces Einstellungen.xml with the state serialized here, so nothing
            // from the previous file is kept.
            using (var stream = File.Create(SettingsFile))
            {
                new XmlSerializer(typeof(Einstellungen)).Serialize(stream, settings);
            }
        }

        /// <summary>
        /// Neuer Protokollpfad der aktuellen Installation.
        /// </summary>
        public void SetCurrentLogFilePath(string logPath)
        {
            // Without a current installation no path is stored, but the providers are still
            // rebuilt and the settings saved.
            if (_currentConfiguration != null)
            {
                _currentConfiguration.LogFilePfad = logPath;
            }
            CreateLogfileProviders();
            Save();
        }

        /// <summary>
        /// Globaler Protokollpfad und E-Mail-Einstellungen.
        /// </summary>
        public void SetGlobalLogFileSettings(string logPath, EMailConfig mailConfig)
        {
            // GlobalConfig is changed in place and then written to Einstellungen.xml by the
            // following Save.
            GlobalConfig.LogFilePfad = logPath;
            GlobalConfig.MailConfig = mailConfig;
            CreateLogfileProviders();
            Save();
        }
    }
}
