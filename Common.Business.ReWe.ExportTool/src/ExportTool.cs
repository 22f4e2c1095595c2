/*
 * Reads options from a string array or a semicolon-separated string, opens an RConnect connection
 * and, while holding the connector lock, exports accounting data of one Mandant or of every
 * Mandant into files. Unless "ExportOnly" is set, each file is then uploaded. Do first resolves
 * every option, with fallbacks for dates, the destination Mandant and file names, and then calls
 * either WriteAndUploadAll or the individual WriteAndUpload methods whose flags are set. Each of
 * those methods builds its own ExportToolExport from the Mandant and the raw arguments, writes one
 * kind of data, and passes the file to the shared ExportToolFileUpload with a fixed import target.
 */
using System;
using Dorrinex2.Logging;
using RConnect.Definitions.Fibu;
using System.IO;


namespace Common.Business.ReWe.ExportTool
{
    public class ExportTool
    {
        /// <summary>
        /// Built once in the constructor from the same argument array and shared by every upload.
        /// </summary>
        private ExportToolFileUpload _exportToolFileUpload;
        /// <summary>
        /// Parses the option values and export flags that Do and the WriteAndUpload methods read.
        /// </summary>
        private ArgsHelper _argsHelper;
        /// <summary>
        /// Raw arguments, handed unchanged to every ExportToolExport that is created.
        /// </summary>
        private string[] _args;

        /// <summary>
        /// The helper and the uploader both receive the same array, so both read one consistent set
        /// of options.
        /// </summary>
        public ExportTool(string[] args)
        {
            Static.Trace.TraceInformation("Entering Common.Business.ReWe.ExportTool ExportTool(string[] args)");
            _args = args;
            _argsHelper = new ArgsHelper(_args);
            _exportToolFileUpload = new ExportToolFileUpload(_args);
        }

        /// <summary>
        /// The chained constructor runs first, so the string is split and both helpers are built
        /// before the emptiness check below. An empty string splits into one empty element before
        /// the exception is thrown.
        /// </summary>
        public ExportTool(string args) : this(args.Split(';'))
        {
            Static.Trace.TraceInformation("Entering Common.Business.ReWe.ExportTool ExportTool(string args)");
            if (string.IsNullOrEmpty(args))
                throw new ArgumentException("args is not valid: args={0}", args);
        }

        /// <summary>
        /// Resolves every option up front, then exports inside one DorrinexRConnect session while
        /// holding the connector lock.
        /// </summary>
        public void Do()
        {
            Static.Trace.TraceInformation("ExportTool::Do()");

            int mandantnr;
            // A value of zero or less selects the branch that exports all Mandanten.
            _argsHelper.GetValueFromArgs("mandant", out mandantnr);

            bool kanzleimandant = false;
            _argsHelper.GetValueFromArgs("Kanzleimandant", out kanzleimandant);

            var vonAsString = string.Empty;
            _argsHelper.GetValueFromArgs("von", out vonAsString);
            // The start date falls back to 1 January 2013 when "von" is empty or cannot be parsed.
            // Parsing uses the current culture.
            var von = new DateTime(2013, 1, 1);
            if (vonAsString.Length > 0 && DateTime.TryParse(vonAsString, out var vonDateTime))
            {
                von = vonDateTime;
            }

            var bisAsString = string.Empty;
            _argsHelper.GetValueFromArgs("bis", out bisAsString);
            // Defaults to today. Only the single-Mandant branch may replace it, either from "bis"
            // or from the end of the last fiscal year.
            var bis = DateTime.Today;

            int sdnDestMandantNr;
            _argsHelper.GetValueFromArgs("destMandant", out sdnDestMandantNr);
            // Without "destMandant", uploads target the source Mandant number. In the
            // all-Mandanten branch that number is zero or negative, and that value is passed on.
            if (sdnDestMandantNr == 0)
                sdnDestMandantNr = mandantnr;
            string firmenDatenFileName;
            _argsHelper.GetValueFromArgs("firmenDatenFileName", out firmenDatenFileName);
            if (string.IsNullOrEmpty(firmenDatenFileName))
                firmenDatenFileName = Path.GetTempFileName();
            string kontoStammFileName;
            _argsHelper.GetValueFromArgs("kontoStammFileName", out kontoStammFileName);
            if (string.IsNullOrEmpty(kontoStammFileName))
                kontoStammFileName = Path.GetTempFileName();
            string buchungenFileName;
            _argsHelper.GetValueFromArgs("buchungenFileName", out buchungenFileName);
            if (string.IsNullOrEmpty(buchungenFileName))
                buchungenFileName = Path.GetTempFileName();
            string grusuFileName;
            _argsHelper.GetValueFromArgs("grusuFileName", out grusuFileName);
            if (string.IsNullOrEmpty(grusuFileName))
                grusuFileName = Path.GetTempFileName();
            string opsOffenFileName;
            _argsHelper.GetValueFromArgs("OPsOffenFileName", out opsOffenFileName);
            if (string.IsNullOrEmpty(opsOffenFileName))
                opsOffenFileName = Path.GetTempFileName();
            string bwaOutputPath;
            _argsHelper.GetValueFromArgs("bwaOutputPath", out bwaOutputPath);
            if (string.IsNullOrEmpty(bwaOutputPath))
                bwaOutputPath = Path.GetTempPath();
            string bwaConfigFileName;
            // There is no fallback here. When this is empty, WriteAndUploadAll skips the BWA
            // export.
            _argsHelper.GetValueFromArgs("bwaConfigFileName", out bwaConfigFileName);
            // This is the fallback when "WjBeginn" is absent or cannot be parsed.
            var wjBeginn = DateTime.Now;
            if (_argsHelper.GetValueFromArgs("WjBeginn", out DateTime wjBeginnDateTime))
                wjBeginn = wjBeginnDateTime;
            int akBuPeriode;
            // Reporting period and evaluation-group number, used only by the BWA export.
            _argsHelper.GetValueFromArgs("AktBuPeriode", out akBuPeriode);
            int auswertungsKreisNr;
            _argsHelper.GetValueFromArgs("AuswertungsKreisNr", out auswertungsKreisNr);

            // The connection is disposed when Do ends, after every Mandant has been processed.
            using (var angulusRConnect = new DorrinexRConnect("", ""))
            {
                Static.TraceMessage("ExportTool::Do(), after new DorrinexRConnect(\"\", \"\")");
                //mandantnr static oder alle mandanten holen
                using (angulusRConnect.Connector.Lock())
                {
                    // A positive number exports just that Mandant. Otherwise the else branch loops
                    // over all Mandanten.
                    if (mandantnr > 0)
                    {
                        Static.TraceMessage("DoExportFirmendaten Mandant Nr: {0}", mandantnr);
                        // The number is cast to uint, which is safe here because it was checked to
                        // be positive above.
                        using (var mandant = angulusRConnect.Connector.GetMandant((uint)mandantnr, kanzleimandant))
                        {
                            var fibuProject = mandant.GetProject(RConnect.Definitions.ProjektSachgebiet.ProjektSG_Anlagenbuchhaltung,
                                0);
                            // The end date is adjusted only when this project exists and is not
                            // abstract. Otherwise bis stays today.
                            if (fibuProject != null && !fibuProject.IsAbstract)
                            {
                                // An explicit "bis" wins. If it cannot be parsed, bis silently
                                // stays today instead of falling back to the fiscal year.
                                if (bisAsString.Length > 0)
                                {
                                    if (DateTime.TryParse(bisAsString, out var bisDateTime))
                                        bis = bisDateTime;
                                }
                                else
                                    // ReSharper disable once SuspiciousTypeConversion.Global
                                {
                                    // Takes the end of the last fiscal year as the end date. When
                                    // no fiscal year is returned, bis stays today.
                                    var currentWj = ((IFibuProject)fibuProject).GetLastWJ();
                                    if (currentWj != null)
                                        bis = currentWj.Ende;
                                }
                            }

                            // "all" overrides the individual flags. Without it, each flag is
                            // checked on its own, so several exports can run in this fixed order.
                            if (_argsHelper.IsExportFromArgs("all"))
                            {
                                WriteAndUploadAll(mandant, false, von, bis, sdnDestMandantNr, firmenDatenFileName, kontoStammFileName, buchungenFileName, grusuFileName, opsOffenFileName,
                                    bwaOutputPath, bwaConfigFileName, wjBeginn, akBuPeriode, auswertungsKreisNr);
                            }
                            else
                            {
                                if (_argsHelper.IsExportFromArgs("firmenDaten"))
                                    WriteAndUploadFirmenDaten(firmenDatenFileName, mandant, sdnDestMandantNr);
                                if (_argsHelper.IsExportFromArgs("kontenstamm"))
                                    WriteAndUploadKontenStammdaten(kontoStammFileName, mandant, sdnDestMandantNr);
                                if (_argsHelper.IsExportFromArgs("buchungen"))
                                    WriteAndUploadBuchungen(buchungenFileName, mandant, sdnDestMandantNr);
                                if (_argsHelper.IsExportFromArgs("grusu")) 
                                    WriteAndUploadGruppensummen(grusuFileName, mandant, false);
                                if (_argsHelper.IsExportFromArgs("OPsOffen")) 
                                    WriteAndUploadOPDatenOffen(opsOffenFileName, mandant, sdnDestMandantNr);
                                // Unlike WriteAndUploadAll, this path does not check that a BWA
                                // config file name was given.
                                if (_argsHelper.IsExportFromArgs("bwa")) 
                                    WriteAndUploadBWAs(bwaOutputPath, mandant, sdnDestMandantNr, bwaConfigFileName, wjBeginn, akBuPeriode, auswertungsKreisNr, false);
                            }
                        }
                    }
                    else //alle Mandanten
                    {
                        // Each Mandant is disposed by the inner using as soon as its exports
                        // finish.
                        using (var mandanten = angulusRConnect.Connector.GetMandanten(false))
                        {
                            foreach (RConnect.Definitions.IMandant mandant in mandanten)
                            using (mandant)
                            {
                                if (_argsHelper.IsExportFromArgs("all"))
                                {
                                    WriteAndUploadAll(mandant, true, von, bis, sdnDestMandantNr, firmenDatenFileName, kontoStammFileName, buchungenFileName, grusuFileName, opsOffenFileName,
                                        bwaOutputPath, bwaConfigFileName, wjBeginn, akBuPeriode, auswertungsKreisNr);
                                }
                                else
                                {
                                    if (_argsHelper.IsExportFromArgs("firmenDaten"))
                                    {
                                        // Every Mandant gets a new temp file, so a file name
                                        // passed as an argument is ignored in this branch and
                                        // uploads never share a file.
                                        firmenDatenFileName = Path.GetTempFileName();
                                        WriteAndUploadFirmenDaten(firmenDatenFileName, mandant, sdnDestMandantNr);
                                    }
                                    if (_argsHelper.IsExportFromArgs("kontenstamm"))
                                    {
                                        kontoStammFileName = Path.GetTempFileName();
                                        WriteAndUploadKontenStammdaten(kontoStammFileName, mandant, sdnDestMandantNr);
                                    }
                                    if (_argsHelper.IsExportFromArgs("buchungen"))
                                    {
                                        buchungenFileName = Path.GetTempFileName();
                                        WriteAndUploadBuchungen(buchungenFileName, mandant, sdnDestMandantNr);
                                    }
                                    if (_argsHelper.IsExportFromArgs("grusu"))
                                    {
                                        grusuFileName = Path.GetTempFileName();
                                        WriteAndUploadGruppensummen(grusuFileName, mandant, false);
                                    }
                                    if (_argsHelper.IsExportFromArgs("OPsOffen"))
                                    {
                                        opsOffenFileName = Path.GetTempFileName();
                                        WriteAndUploadOPDatenOffen(opsOffenFileName, mandant, sdnDestMandantNr);
                                    }
                                    if (_argsHelper.IsExportFromArgs("bwa"))
                                    {
                                        // All Mandanten write their BWA files into the same output
                                        // path. No new path is created per Mandant.
                                        WriteAndUploadBWAs(bwaOutputPath, mandant, sdnDestMandantNr, bwaConfigFileName, wjBeginn, akBuPeriode, auswertungsKreisNr, false);
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Runs every export kind in a fixed order, pausing after the Kontenstamm upload and again
        /// after the Buchungen upload.
        /// </summary>
        private void WriteAndUploadAll(RConnect.Definitions.IMandant srcMandant, bool alleMandanten, 
            DateTime von, DateTime bis, int sdnDestMandantNr, 
            string firmenDatenFileName, string kontenStammFileName, string buchungenFileName, string grusuFileName, 
            string opOffenFileName, string outputPathBWA, string configFileBWA, DateTime wjBeginn, int buPeriode, int auswKreisNr)
        {
            int sleepTime;
            _argsHelper.GetValueFromArgs("sleepTime", out sleepTime);
            // A missing, zero or negative "sleepTime" becomes 30 seconds.
            if (sleepTime <= 0)
                sleepTime = 30;

            // For a single Mandant the names resolved in Do are used. For all Mandanten, each kind
            // gets a new temp file per call so one Mandant's output never overwrites another's.
            if (!alleMandanten)
            {
                WriteAndUploadGruppensummen(grusuFileName, srcMandant, false);
                WriteAndUploadFirmenDaten(firmenDatenFileName, srcMandant, sdnDestMandantNr);
                WriteAndUploadKontenStammdaten(kontenStammFileName, srcMandant, sdnDestMandantNr);
                Sleep(sleepTime);
                WriteAndUploadBuchungen(buchungenFileName, srcMandant, sdnDestMandantNr);
                Sleep(sleepTime);
                WriteAndUploadOPDatenOffen(opOffenFileName, srcMandant, sdnDestMandantNr);
                // The BWA export is optional and runs only when a config file name was supplied.
                if (!string.IsNullOrEmpty(configFileBWA))
                {
                    WriteAndUploadBWAs(outputPathBWA, srcMandant, sdnDestMandantNr, configFileBWA, wjBeginn, buPeriode, auswKreisNr);
                }
            }
            else
            {
                grusuFileName = Path.GetTempFileName();
                WriteAndUploadGruppensummen(grusuFileName, srcMandant, false);
                firmenDatenFileName = Path.GetTempFileName();
                WriteAndUploadFirmenDaten(firmenDatenFileName, srcMandant, sdnDestMandantNr);
                kontenStammFileName = Path.GetTempFileName();
                WriteAndUploadKontenStammdaten(kontenStammFileName, srcMandant, sdnDestMandantNr);
                Sleep(sleepTime);
                buchungenFileName = Path.GetTempFileName();
                WriteAndUploadBuchungen(buchungenFileName, srcMandant, sdnDestMandantNr);
                Sleep(sleepTime);
                opOffenFileName = Path.GetTempFileName();
                WriteAndUploadOPDatenOffen(opOffenFileName, srcMandant, sdnDestMandantNr);
                if (!string.IsNullOrEmpty(configFileBWA))
                {
                    WriteAndUploadBWAs(outputPathBWA, srcMandant, sdnDestMandantNr, configFileBWA, wjBeginn, buPeriode, auswKreisNr);
                }
            }
        }

        /// <summary>
        /// Builds a new ExportToolExport for each call. AnalyzeDataForCompleteCopy must run before
        /// writing the Firmendaten.
        /// </summary>
        private void WriteAndUploadFirmenDaten(string fileName, RConnect.Definitions.IMandant srcMandant, int sdnDestMandantNr)
        {
            Static.TraceMessage("Option Firmendaten gesetzt!");
            Static.TraceMessage("Export Mandant Nr: {0}, Filename: {1}", srcMandant.MandantNr, fileName);
            var exportToolExport = new ExportToolExport(srcMandant, _args);
            exportToolExport.AnalyzeDataForCompleteCopy();
            exportToolExport.WriteFirmenDatenMandant(fileName, false);
            // "ExportOnly" leaves the written file in place without uploading it.
            if (!_argsHelper.IsExportFromArgs("ExportOnly"))
            {
                _exportToolFileUpload.DoUpload(fileName, sdnDestMandantNr, 
                    "BusinessFactDomain",
                    "ReweFileImport",
                    "FirmenImport");
            }
        }

        /// <summary>
        /// Follows the same analyse, write, upload sequence as WriteAndUploadFirmenDaten, but
        /// targets the KontenStammImport.
        /// </summary>
        private void WriteAndUploadKontenStammdaten(string fileName, RConnect.Definitions.IMandant srcMandant, int sdnDestMandantNr)
        {
            Static.TraceMessage("Option Kontenstamm gesetzt!");
            Static.TraceMessage("Export Konten von Mandant Nr: {0}, Filename: {1}", srcMandant.MandantNr, fileName); 
            var exportToolExport = new ExportToolExport(srcMandant, _args);
            exportToolExport.AnalyzeDataForCompleteCopy();
            exportToolExport.WriteKontenStammdaten(fileName);
            if (!_argsHelper.IsExportFromArgs("ExportOnly"))
            {
                _exportToolFileUpload.DoUpload(fileName, sdnDestMandantNr, 
                    "BusinessFactDomain",
                    "ReweFileImport",
                    "KontenStammImport");
            }
        }

        /// <summary>
        /// Analyses the data first, writes the bookings, then uploads them for the
        /// BuchungsImportRConnect import.
        /// </summary>
        private void WriteAndUploadBuchungen(string fileName, RConnect.Definitions.IMandant srcMandant, int sdnDestMandantNr)
        {
            Static.TraceMessage("Option Buchungen gesetzt!");
            Static.TraceMessage("Export Buchungen von Mandant Nr: {0}, Filename: {1}", srcMandant.MandantNr, fileName);
            var exportToolExport = new ExportToolExport(srcMandant, _args);
            exportToolExport.AnalyzeDataForCompleteCopy();
            exportToolExport.WriteBuchungen(fileName);
            if (!_argsHelper.IsExportFromArgs("ExportOnly"))
            {
                _exportToolFileUpload.DoUpload(fileName, sdnDestMandantNr,
                    "BusinessFactDomain",
                    "ReweFileImport",
                    "BuchungsImportRConnect");
            }
        }

        /// <summary>
        /// Writes the Gruppensummen without calling AnalyzeDataForCompleteCopy. The upload goes
        /// through UploadGruppensummen, which gets no destination Mandant number.
        /// </summary>
        private void WriteAndUploadGruppensummen(string fileName, RConnect.Definitions.IMandant srcMandant, bool append)
        {
            Static.TraceMessage("Option Gruppensummen gesetzt!");
            Static.TraceMessage("Export Mandant={0}, Datei={1}", srcMandant.MandantNr, fileName);
            var exportToolExport = new ExportToolExport(srcMandant, _args);
            exportToolExport.WriteGruppensummen(fileName, append);
            if (!_argsHelper.IsExportFromArgs("ExportOnly"))
            {
                _exportToolFileUpload.UploadGruppensummen(fileName);
            }
        }

        /// <summary>
        /// Writes the open items without a prior analysis. The upload targets
        /// ReweAccountingFileImport rather than ReweFileImport.
        /// </summary>
        private void WriteAndUploadOPDatenOffen(string fileName, RConnect.Definitions.IMandant srcMandant, int sdnDestMandantNr)
        {
            Static.TraceMessage("Option OPs offen gesetzt!");
            Static.TraceMessage("Export offener OPs von Mandant Nr: {0}, Datei={1}", srcMandant.MandantNr, fileName);
            var exportToolExport = new ExportToolExport(srcMandant, _args);
            exportToolExport.WriteOPDatenOffen(fileName);
            if (!_argsHelper.IsExportFromArgs("ExportOnly"))
            {
                _exportToolFileUpload.DoUpload(fileName, sdnDestMandantNr,
                    "BusinessFactDomain",
                    "ReweAccountingFileImport",
                    "OPDataImport");
            }
        }

        /// <summary>
        /// WriteBWAs returns the names of the files it wrote, and each one is uploaded separately
        /// with the same import target. The log line shows the config file name, not the output
        /// path.
        /// </summary>
        private void WriteAndUploadBWAs(string outputPath, RConnect.Definitions.IMandant srcMandant, int sdnDestMandantNr, string configFileBWA, DateTime wjBegin, int periodeNr, int awkNr, bool prevYear = false)
        {
            Static.TraceMessage("Option BWA gesetzt!");
            Static.TraceMessage("Export BWA von Mandant Nr: {0}, Datei={1}", srcMandant.MandantNr, configFileBWA);
            var exportToolExport = new ExportToolExport(srcMandant, _args);
            var fileNames = exportToolExport.WriteBWAs(outputPath, configFileBWA, wjBegin, periodeNr, awkNr, prevYear);
            if (!_argsHelper.IsExportFromArgs("ExportOnly"))
            {
                foreach (var fileName in fileNames)
                {
                    _exportToolFileUpload.DoUpload(fileName, sdnDestMandantNr,
                        "BusinessFactDomain",
                        "ReweAccountingFileImport",
                        "ConstBWAImport");
                }
            }
        }

        private void Sleep(int sleepTime)
        {
            Static.TraceMessage("Begin sleeping for {0} seconds...", sleepTime);
            // Converts seconds to milliseconds, so 30 becomes 30000 and blocks the thread. Values
            // above 2147483 seconds overflow the int product.
            System.Threading.Thread.Sleep(sleepTime * 1000);
            Static.TraceMessage("End sleeping for {0} seconds...", sleepTime);
        }

        /// <summary>
        /// GetFileNameWithPatternAndExtension
        /// Generates file name with given file path, random generated file name, file name pattern and file extension
        /// Example FileNamePattern = 'Firmendaten'
        /// Example FileExtension = '.csv'
        /// Filename=path/Firmendaten_(random).csv
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="pattern"></param>
        /// <param name="fileExtension"></param>
        /// <returns></returns>
        public static string GetFileNameWithPatternAndExtension(string filePath, string pattern, string fileExtension)
        {
            // A null or empty path falls back to the user's temp directory.
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = Path.GetTempPath();
            }
            string fileName;
            // Unlike GetTempFileName, this creates no file. It only returns a random name made of
            // a base name and a random extension.
            var randomFileName = Path.GetRandomFileName();
            if (string.IsNullOrEmpty(pattern))
            {
                fileName = Path.Combine(filePath, randomFileName);
            }
            else
            {
                fileName =  Path.Combine(filePath, pattern + "_" + randomFileName);
            }
            if (!string.IsNullOrEmpty(fileExtension))
            {
                // The random extension is replaced, so "C:\out", "Firmendaten", ".csv" and a
                // random name "k3j2m1q0.x7z" give "C:\out\Firmendaten_k3j2m1q0.csv". An extension
                // given without a dot gets one added.
                fileName = Path.ChangeExtension(fileName, fileExtension);
            }
            return fileName;
        }
    }
}
