using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Dorrinex.EnterpriseManager.Foundation.Framework.Tools;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Foundation.Framework
{
    /// <summary>
    /// Eine DORRINEX-Installation: Bezeichnung, Installationspfad, Protokollpfad und die
    /// Datenbanken aus ihrer db.cfg.
    /// </summary>
    /// <remarks>
    /// db.cfg: ein Abschnitt je Datenbank, z.B.
    /// [KANZLEI] Name=Kanzlei, Server=srv01, ServerPfad=D:\Daten\Kanzlei, AccessPfad=\\srv01\Daten\Kanzlei,
    /// DatenPfad=\\srv01\Daten (je Schlüssel eine Zeile). Ohne Name gilt der Abschnittsname, ohne
    /// AccessPfad der ServerPfad, ohne DatenPfad der AccessPfad.
    /// </remarks>
    public class Configuration
    {
        public enum DestinationType
        {
            /// <summary>Ohne Installationspfad.</summary>
            none,
            local,
            network
        }

        private ConnectUNCWithCredentials.UNCAccessWithCredentials _remoteAccess;

        public string Bezeichnung { get; set; }

        public string InstallationPfad { get; set; }

        public string LogFilePfad { get; set; }

        public string DatabaseLogFilePath { get; set; }

        public string DbCfgPfad { get; set; }

        public bool CustomDbCfg { get; set; }

        /// <summary>Zuletzt als aktuelle Installation gewählt.</summary>
        public DateTime LastUpdate { get; set; }

        [XmlIgnore]
        public bool IsActive { get; set; }

        public DestinationType DestType { get; set; }

        [XmlIgnore]
        public List<DatenbankInfo> DatenbankInfos { get; private set; }

        [XmlIgnore]
        public List<ServerInfo> ServerInfos { get; private set; }

        public Configuration()
        {
            DatenbankInfos = new List<DatenbankInfo>();
            ServerInfos = new List<ServerInfo>();
        }

        public Configuration(string name, string installationPath, string logPath)
            : this()
        {
            Bezeichnung = name;
            InstallationPfad = installationPath;
            LogFilePfad = logPath;
            DestType = string.IsNullOrEmpty(installationPath) ? DestinationType.none
                : installationPath.StartsWith(@"\\") ? DestinationType.network : DestinationType.local;
            // Ohne db.cfg im Installationsordner bleibt der Pfad leer: ConfigurationEigenschaften lässt dann eine eigene angeben.
            if (!string.IsNullOrEmpty(installationPath) && File.Exists(Path.Combine(installationPath, "db.cfg")))
            {
                DbCfgPfad = Path.Combine(installationPath, "db.cfg");
            }
            CreateDatabseInfoList(false);
        }

        /// <summary>
        /// Die Netzwerkanmeldung, über die der Installationspfad erreicht wird.
        /// </summary>
        public void SetRemoteAccess(ConnectUNCWithCredentials.UNCAccessWithCredentials access)
        {
            _remoteAccess = access;
        }

        /// <summary>
        /// Liest die Datenbanken aus der db.cfg (DbCfgPfad); mit reload auch dann, wenn die Liste
        /// schon gefüllt ist. Ohne db.cfg bleibt die Liste leer.
        /// </summary>
        public void CreateDatabseInfoList(bool reload)
        {
            if (!reload && DatenbankInfos.Count > 0)
            {
                return;
            }
            DatenbankInfos.Clear();
            ServerInfos.Clear();
            if (string.IsNullOrEmpty(DbCfgPfad) || !File.Exists(DbCfgPfad))
            {
                return;
            }
            foreach (var section in new IniFile(DbCfgPfad).Sections)
            {
                Func<string, string, string> value = (key, fallback) =>
                {
                    string v;
                    return section.Value.TryGetValue(key, out v) && v.Length > 0 ? v : fallback;
                };
                var info = new DatenbankInfo
                {
                    DbCfgName = section.Key,
                    Name = value("Name", section.Key),
                    ServerName = value("Server", ""),
                    ServerPfad = value("ServerPfad", "")
                };
                info.AccessPfad = value("AccessPfad", info.ServerPfad);
                info.DatenPfad = value("DatenPfad", info.AccessPfad);
                DatenbankInfos.Add(info);
            }
            foreach (var server in DatenbankInfos.Select(x => x.ServerName).Where(x => x.Length > 0).Distinct(StringComparer.OrdinalIgnoreCase))
            {
                ServerInfos.Add(new ServerInfo { Name = server, Address = server });
            }
        }
    }
}
