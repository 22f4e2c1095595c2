using System;
using System.Configuration;
using System.IO;
using System.Net;

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// Lädt die Exportdateien zu den Importdiensten des Kanzlei-Cockpit-Servers hoch: ein POST je
    /// Datei an uploadUrl/domain/dienst/importtyp mit Zielmandant und Dateiname. Die Adresse kommt
    /// aus dem Argument "uploadUrl", sonst aus der Einstellung "uploadUrl".
    /// </summary>
    public class ExportToolFileUpload
    {
        private readonly string _uploadUrl;

        public ExportToolFileUpload(string[] args)
        {
            string uploadUrl;
            new ArgsHelper(args).GetValueFromArgs("uploadUrl", out uploadUrl);
            _uploadUrl = uploadUrl.Length > 0 ? uploadUrl : ConfigurationManager.AppSettings["uploadUrl"];
        }

        public bool DoUpload(string fileName, int destMandant, string domain, string service, string importType)
        {
            if (string.IsNullOrEmpty(_uploadUrl))
                throw new InvalidOperationException("Kein Upload-Ziel angegeben (Einstellung uploadUrl).");

            var url = string.Format("{0}/{1}/{2}/{3}?mandant={4}&datei={5}", _uploadUrl.TrimEnd('/'), domain, service, importType,
                destMandant, Uri.EscapeDataString(Path.GetFileName(fileName)));
            Static.TraceMessage("Upload {0} nach {1}", fileName, url);
            using (var client = new WebClient())
            {
                client.UploadData(url, "POST", File.ReadAllBytes(fileName));
            }
            return true;
        }

        /// <summary>
        /// Gruppensummen gelten für den Kontenrahmen, nicht für einen Mandanten.
        /// </summary>
        public bool UploadGruppensummen(string fileName)
        {
            return DoUpload(fileName, 0, "BusinessFactDomain", "ReweFileImport", "GruppensummenImport");
        }
    }
}
