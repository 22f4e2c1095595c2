/*
 * Holds the settings shared by all installations and fills every reference property in the
 * constructor, so callers can add to the lists and read MailConfig without null checks. Custom
 * database entries enter through AddNewDbInfo and leave through DeleteDbInfo.
 */
using System.Collections.Generic;
using Dorrinex.EnterpriseManager.Foundation.LogManager;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Foundation.Framework
{
    /// <summary>
    /// Einstellungen für alle Installationen: globaler Protokollpfad, E-Mail-Versand, eigene
    /// Datenbank- und Servereinträge.
    /// </summary>
    public class GlobalConfiguration
    {
        public string LogFilePfad { get; set; }

        public string DatabaseLogFilePath { get; set; }

        public EMailConfig MailConfig { get; set; }

        public bool ShowDashboard { get; set; }

        /// <summary>Eigene Datenbankeinträge (IsCustom).</summary>
        public List<DatenbankInfo> DatenbankInfos { get; set; }

        /// <summary>Eigene Servereinträge (IsCustom).</summary>
        public List<ServerInfo> ServerInfos { get; set; }

        /// <summary>Zuletzt ausgewählte Datenpfade, klein geschrieben.</summary>
        public List<string> SelektierteDatenPfade { get; set; }

        public GlobalConfiguration()
        {
            LogFilePfad = "";
            DatabaseLogFilePath = "";
            MailConfig = new EMailConfig();
            DatenbankInfos = new List<DatenbankInfo>();
            ServerInfos = new List<ServerInfo>();
            SelektierteDatenPfade = new List<string>();
        }

        public void AddNewDbInfo(string name, string customName, string serverName, string serverPfad, string accessPfad, string datenPfad, bool isActivated)
        {
            // IsCustom is always set to true here, whatever the caller passes, and DbCfgName stays
            // null, because these entries are not read from a db.cfg section.
            DatenbankInfos.Add(new DatenbankInfo
            {
                Name = name,
                CustomName = customName,
                ServerName = serverName,
                ServerPfad = serverPfad,
                AccessPfad = accessPfad,
                DatenPfad = datenPfad,
                IsActivated = isActivated,
                IsCustom = true
            });
        }

        public void DeleteDbInfo(DatenbankInfo info)
        {
            // DatenbankInfo does not override Equals, so this removes only the first reference to
            // this exact instance. A copy with equal fields is not found, and the call then does
            // nothing.
            DatenbankInfos.Remove(info);
        }
    }
}
