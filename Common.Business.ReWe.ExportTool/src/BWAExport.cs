/*
 * Exports a mandant's BWA evaluations as semicolon-separated files, one file per period of each
 * configured evaluation. The string-based Start parses its arguments, locks a library connection,
 * opens the mandant and gets a profile directory. It then hands these to the typed Start. The
 * typed Start stores the mandant, connection type and output path in fields, builds a base config
 * and chooses a helper by connection type, then reads the list of BWA configs through that helper.
 * For each config, ExportBWA loads one info per period and WriteBWAInfo writes each to a new file,
 * adding its path to ExportedFiles.
 */
using RConnect.Definitions;
using RConnect.Definitions.Fibu;
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using Dorrinex.Configuration;
using Dorrinex.Framework.Base;
using System.Reflection;
using Microsoft.Win32;

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// An instance keeps state across calls: ExportedFiles only grows, and each call of the typed
    /// Start overwrites the private fields.
    /// </summary>
    public class BWAExport
    {
        #region Properties

        /// <summary>
        /// Property to store generated files to.
        /// </summary>
        public List<string> ExportedFiles { get; private set; }

        #endregion //Properties

        #region Private fields

        /// <summary>
        /// Set by the typed Start; used for the project lookup and handed to the database helper.
        /// </summary>
        private IMandant _mandant;

        /// <summary>
        /// Decides in WriteBWAInfo whether a position's BalkenGrafik or its Grafik flag is written.
        /// </summary>
        private ResourceConnection.ConnectionType _connectionType;

        /// <summary>
        /// Directory in which WriteBWAInfo creates a new file name for every period written.
        /// </summary>
        private string _outputPath;

        // Only Start(string ...) sets a debug mode (0 deletes its temporary config file); the
        // tool's config file is kept, since every client of a run reads it again.
        private int _debugMode = 1;

        /// <summary>
        /// Null when the connection type is neither Database nor Akte; ReadInfoParams then returns
        /// an empty list, so Start returns false.
        /// </summary>
        private IExportToolHelper _helper;

        /// <summary>
        /// Must be built before GetExportToolHelper runs, because the database helper is
        /// constructed from it.
        /// </summary>
        private BWAConfig _baseConfig;

        #endregion //Private fields

        #region Constructors

        public BWAExport()
        {
            ExportedFiles = new List<string>();
        }


        #endregion //Constructors

        #region Public methods


        /// <summary>
        /// Used to export BWAs for a mandant, wj, auswertungskreis etc.
        /// </summary>
        /// <param name="connectionType">either akte or database</param>
        /// <param name="configFile">a temporary file containing information about what BWAs to write</param>
        /// <param name="debugMode">keeps the configFile as debug output</param>
        /// <param name="mandantNr">the mandant the BWA should be derived from</param>
        /// <param name="kanzleiMandant">mandants can be kanzlei mandants or normal mandants</param>
        /// <param name="wjBegin">the BWA is written for a specific wj (which is referenced via its beginning)</param>
        public bool Start(string connectionType, string configFile, string debugMode, string mandantNr, string kanzleiMandant, string wjBegin,
            string periodeNr, string awkNr)
        {
            bool res = false;
            // TryParse sets the field to 0 when the text is not a number, so a non-numeric
            // debugMode also deletes the config file after it is read.
            int.TryParse(debugMode, out _debugMode);

            BWAConfig baseConfig = new BWAConfig();
            // These parses run outside the try block, so malformed arguments throw their own
            // exceptions before any connection is opened.
            baseConfig.MandantNummer = uint.Parse(mandantNr);
            baseConfig.KanzleiMandant = bool.Parse(kanzleiMandant);
            // Parsed with the German culture, so the day comes first, as in dd.MM.yyyy, whatever
            // the machine's culture.
            baseConfig.WJBegin = DateTime.Parse(wjBegin, System.Globalization.CultureInfo.CreateSpecificCulture("de-DE"));
            baseConfig.PeriodeNr = int.Parse(periodeNr);
            baseConfig.AuswertungskreisNummer = int.Parse(awkNr);

            // Any value other than "akte", compared case-insensitively, selects the database
            // connection.
            if(connectionType.ToLower() == "akte")

            {
                _connectionType = ResourceConnection.ConnectionType.Akte; 
            } else
            {
                _connectionType = ResourceConnection.ConnectionType.Database;
            }

            //Generic handling of a LIBLock. For this, the DorrinexRConnect wrapper is used.
            DorrinexRConnect addonRConnect = null;
            IContext bboContext = null;
            try
            {
                // The connection is created with an empty user and password.
                addonRConnect = new DorrinexRConnect("", "");
                // If Lock returns null, nothing is exported and the method returns false.
                bboContext = addonRConnect.Connector.Lock();
                if (bboContext != null) // Connection successful
                {
                    // The mandant is disposed as soon as the export for it has finished.
                    using (IMandant man = addonRConnect.Connector.GetMandant(baseConfig.MandantNummer, baseConfig.KanzleiMandant))
                    {
                        // The output directory is the global ReWe profile location for the
                        // requested business year; the typed Start writes the files there.
                        ProfileContext profileContext = new ProfileContext(ProfileType.Global, ModuleNumber.ReWe, baseConfig.WJBegin, this.GetType());
                        string profileLocation = new FileSystemProfileProvider().GetProfileLocation(profileContext);

                        // prevYear is false here, so only the requested business year is exported.
                        res = Start(man, _connectionType, profileLocation, configFile, baseConfig.WJBegin, baseConfig.PeriodeNr,
                            baseConfig.AuswertungskreisNummer, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Static.Trace.TraceInformation("Fehler beim BWA Export: {0}.", ex.Message);
                // The new exception carries the caught one as its inner exception.
                throw new Exception("Fehler beim BWA Export: " + ex.Message.ToString(), ex);

            }            
            finally
            {
                // Runs even when the export throws: the context is released and disposed first,
                // then the connector is unlocked and the wrapper disposed.
                if (bboContext != null)
                {
                    bboContext.ReleaseAll();
                    bboContext.Dispose();
                    bboContext = null;
                }
                if (addonRConnect != null)
                {
                    addonRConnect.Connector.UnLock();
                    addonRConnect.Dispose();
                    addonRConnect = null;
                }
            }

            return res;
        }

        /// <summary>
        /// The method that is responsible for writing BWAs to a temporary directory.
        /// 
        /// It reads the BWAs to write from the config file.
        /// It then uses the BBS library functionality to write the corresponding BWA infos.
        /// At the end, it puts out a list of generated files so that they can be transferred.
        /// </summary>
        /// <param name="configFile">The path of the configuration file (used for determining which BWAs to create).</param>
        /// <param name="wjBeginnOfAuswertWj">The start of the Wj the BWA shall be written for.</param>
        /// <param name="lastAuswertPeriodeOfAuswertWj">Number of periods from the start of the Wj the system shall evaluate.</param>
        public bool Start(IMandant mandant, ResourceConnection.ConnectionType connectionType, string outputPath, string configFile,
            DateTime wjBeginnOfAuswertWj, int lastAuswertPeriodeOfAuswertWj, int awkNr, bool prevYear)
        {
            bool res = false;

            _mandant = mandant;
            _connectionType = connectionType;
            _outputPath = outputPath;

            // Built before the helper is chosen, because the database helper receives this object.
            _baseConfig = new BWAConfig();
            _baseConfig.MandantNummer = mandant.MandantNr;
            _baseConfig.KanzleiMandant = mandant.IsKanzlei();
            _baseConfig.WJBegin = wjBeginnOfAuswertWj;
            _baseConfig.PeriodeNr = lastAuswertPeriodeOfAuswertWj;
            _baseConfig.AuswertungskreisNummer = awkNr;

            _helper = GetExportToolHelper(connectionType);

            // When the file yields no configs, nothing is exported and false is returned.
            List<BWAConfig> configs = ReadInfoParams(configFile);
            if (configs != null && configs.Any())
            {
                // res is overwritten for each config, so the returned value is that of the last
                // config that reached ExportBWA; configs with no project or year leave it
                // unchanged.
                res = true;

                foreach (BWAConfig config in configs)
                {
                    // Sub-accounts are switched off for every config before any info is loaded.
                    config.Parameter.UnterKonten = false;

                    if (_mandant != null)
                    {
                        // The REWE project with index 0 is opened and disposed once for each
                        // config.
                        using (IFibuProject project = _mandant.GetProject(ProjektSachgebiet.REWE, 0) as IFibuProject)
                        {
                            if (project != null)
                            {
                                // The year is found from the config's own WJBegin, while the
                                // number of periods comes from the method's parameter.
                                using (IWirtschaftsjahr wj = project.GetWJ(config.WJBegin))
                                {
                                    if (wj != null)
                                    {
                                        res = ExportBWA(wj, lastAuswertPeriodeOfAuswertWj, config);
                                        if (prevYear)
                                        {
                                            // The previous year is found by the day before the
                                            // current year's start. The config object is shared,
                                            // so ExportBWA then overwrites its WJBegin with the
                                            // previous year's start.
                                            using (IWirtschaftsjahr prevWj = project.GetWJ(wj.Beginn.AddDays(-1)))
                                            {
                                                if (prevWj != null)
                                                {
                                                    // Passing 14 exports every month of the previous
                                                    // year through the branch for values above 12.
                                                    // Because of the && operator, a false result from
                                                    // the current year skips this export.
                                                    res = res && ExportBWA(prevWj, 14, config);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }


                }
            }

            return res;
        }


        private bool ExportBWA(IWirtschaftsjahr wj, int lastAuswertPeriodeOfWj, BWAConfig config)
        {
            bool Result = true;
            // Writes the year's actual start back into the shared config, so the header of each
            // file carries it.
            config.WJBegin = wj.Beginn;

            int originalLastAuswertPeriodeOfWj = lastAuswertPeriodeOfWj;

            if (lastAuswertPeriodeOfWj > 12) // we don't have original periods 13 - 16
            {
                // The number of months in the year replaces the period count. July to June gives
                // 6+12-7+1 = 12, January to December gives 12-1+1 = 12, and April to December
                // gives 9.
                int wjStartMonth = wj.Beginn.Month;
                int wjEndMonth = wj.Ende.Month;
                if (wjEndMonth < wjStartMonth)
                  wjEndMonth = wjEndMonth + 12;

                lastAuswertPeriodeOfWj = wjEndMonth - wjStartMonth + 1;
            }

            // One info object is loaded and written for each period from 1 to the last one.
            for (int i = 1; i <= lastAuswertPeriodeOfWj; ++i)
            {
                config.PeriodeNr = i;

                // Every period but the last asks for its own number; the last asks for the
                // original value. With 14 and a twelve-month year, periods 1 to 11 ask for 1 to
                // 11, period 12 asks for 14, and the file still records PeriodeNr 12.
                if (i < lastAuswertPeriodeOfWj)
                    config.Parameter.Periode = i;
                else
                    config.Parameter.Periode = originalLastAuswertPeriodeOfWj;

                using (IBwaInfo info = wj.LoadInfo(config.Parameter) as IBwaInfo)
                {
                    if (info != null)
                    {
                        try
                        {
                            // If the evaluation key is not found, the period is skipped without
                            // changing Result.
                            Auswertungsart auswertungsart = info.GetAuswertungsart(config.AuswertungsartKey);
                            if (auswertungsart != null)
                            {
                                // Once Result is false, WriteBWAInfo is not called for the
                                // remaining periods.
                                Result = Result && WriteBWAInfo(wj, info, auswertungsart, config);
                            }
                        }
                        catch (Exception e)
                        {
                            Static.Trace.TraceInformation("Fehler beim Schreiben der BWAInfo: {0}.", e.Message);
                            // The caught exception is kept as the inner exception, with its stack
                            // trace.
                            throw new Exception("Fehler beim Schreiben der BWAInfo: " + e.Message.ToString(), e);
                        }
                    }
                }

            }
            return Result;
        }

        #endregion //Public methods

        #region Private helper methods

        /// <summary>
        /// An important method for accessing the differences of DB and AKTE (.../database)
        /// </summary>
        private List<BWAConfig> ReadInfoParams(string configFile)
        {
            List<BWAConfig> configs = new List<BWAConfig>();

            //CAUTION: THE HELPER IS ONLY NEEDED FOR THIS PARTICULAR READ (UNTIL NOW).
            if (_helper == null)
                return configs;

            try
            {
                configs = _helper.ReadBwaInfoParams(configFile);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            //during debug, let's leave the configFile (trace output)
            try
            {
                // The config file is deleted only when the debug mode is 0; a failed delete is
                // ignored.
                if (_debugMode == 0)
                {
                    System.IO.File.Delete(configFile);
                }
            }
            catch (Exception) { }

            return configs;
        }

        private bool WriteBWAInfo(IWirtschaftsjahr wj, IBwaInfo info, Auswertungsart art, BWAConfig config)
        {
            bool res = false;

            try
            {
                // A new file name is taken for every call; if none is returned, nothing is written
                // and false is returned.
                string fileName = ExportTool.GetFileNameWithPatternAndExtension(_outputPath, "bwa", "csv");

                if (!string.IsNullOrEmpty(fileName))
                {
                    // This sets the title on the shared config, so later periods and the previous
                    // year reuse the first title set here.
                    if (string.IsNullOrEmpty(config.Ueberschrift1))
                    {
                        config.Ueberschrift1 = art.Bezeichnung;
                    }

                    string auswertungsKreis = "";
                    string kumulierung = "";

                    auswertungsKreis = config.Parameter.Auswertungskreis.AuswertungskreisID.ToString();
                    kumulierung = config.Parameter.KumulierungsMandanten.Any() ? "true" : "false";

                    // The file is overwritten rather than appended to, and is encoded as UTF-8
                    // without a byte order mark.
                    using (System.IO.StreamWriter f = new StreamWriter(fileName, false, ExportToolExport.UTF8WITHOUTBOM))
                    {
                        // The first field of each line is the record type. Type 1 lines are the
                        // header, 2 the titles, 3 the column definitions, 4 a position's
                        // formatting, 5 its values, and 6 and 7 its accounts, with 7 also carrying
                        // the account GUID.
                        f.WriteLine("1");
                        f.WriteLine(string.Format(@"1;{0};{1}", config.MandantNummer, config.KanzleiMandant));
                        // PeriodeNr is the loop index from ExportBWA, not the period value sent to
                        // the library.
                        f.WriteLine(string.Format(@"1;{0};{1}", config.WJBegin.ToString("dd.MM.yyyy"), config.PeriodeNr));
                        f.WriteLine(string.Format(@"1;{0};{1};{2}", config.AuswertungsartKey, config.Parameter.BwaRahmen, config.Parameter.BwaDichte));
                        f.WriteLine(string.Format(@"1;{0};{1}", auswertungsKreis, kumulierung));

                        f.WriteLine(string.Format(@"2;{0};{1}", config.Ueberschrift1, config.Ueberschrift2));

                        List<IBwaPosition> positions = info.GetBwaPositionen(art);

                        foreach (AuswertungSpaltendefinition spalte in art.Spalten)
                        {
                            f.WriteLine(string.Format(@"3;{0};{1};{2};{3}", spalte.Ueberschrift1, spalte.Ueberschrift2, spalte.Ueberschrift3, spalte.Grafik));
                        }

                        foreach (IBwaPosition position in positions)
                        {
                            bool grafik = false;
                            // For any other connection type the flag stays false.
                            if (_connectionType == ResourceConnection.ConnectionType.Database)
                                grafik = position.BalkenGrafik;
                            else if (_connectionType == ResourceConnection.ConnectionType.Akte)
                                grafik = position.Grafik;

                            // For a value that has no enum name, GetName returns null and the
                            // field is written empty.
                            string positionsArtName = Enum.GetName(typeof(PositionsArt), position.PositionsArt);

                            string line = string.Format(@"4;{0};{1};{2};{3};{4};{5};{6}", position.Position, positionsArtName, grafik, position.GrafikVZUmkehren, position.FormatBold, position.FormatShaded, position.ZeileNichtAndrucken);
                            f.WriteLine(line);

                            line = string.Format(@"5;{0};{1}", position.Position, position.Bezeichnung);

                            foreach (PositionsWert wert in position.Bilanzwerte)
                            {
                                // Amounts use the German culture, so a comma is the decimal
                                // separator, as in 1234,5.
                                line += string.Format(@";{0}", wert.Betrag.ToString(CultureInfo.CreateSpecificCulture("de-DE")));
                            }

                            f.WriteLine(line);

                            foreach (KontenInfo k in info.GetKontenZurPosition(position, art))
                            {
                                // Only main accounts are written; sub-account rows are skipped.
                                if (!k.IsUnterkonto)
                                {
                                    line = string.Format(@"6;{0};{1};{2};{3}", k.MandantNummer, k.Konto, k.Unterkonto, k.Bezeichnung);
                                    foreach (PositionsWert wert in k.Werte)
                                    {
                                        line += string.Format(@";{0}", wert.Betrag.ToString(CultureInfo.CreateSpecificCulture("de-DE")));
                                    }
                                    f.WriteLine(line);

                                    // Guid.Empty is written when no account with this number is
                                    // found in the year.
                                    Guid kontoGuid = Guid.Empty;
                                    using (IKonto konto = wj.GetKonto(k.Konto))
                                    {
                                        if (konto != null)
                                        {
                                            kontoGuid = konto.GetCreateKontoGuid(true);
                                        }
                                    }

                                    line = string.Format(@"7;{0};{1};{2};{3};{4}", k.MandantNummer, k.Konto, k.Unterkonto, k.Bezeichnung, kontoGuid);
                                    foreach (PositionsWert wert in k.Werte)
                                    {
                                        line += string.Format(@";{0}", wert.Betrag.ToString(CultureInfo.CreateSpecificCulture("de-DE")));
                                    }

                                    f.WriteLine(line);
                                }
                            }
                        }

                        f.Flush();

                        // The path is recorded only after the file has been completely written and
                        // flushed.
                        ExportedFiles.Add(fileName);

                        res = true;
                    }
                }

            }
            catch (Exception e)
            {
                // The error is printed and then rethrown unchanged, and ExportBWA wraps it.
                Console.WriteLine(e.ToString());
                res = false;
                throw;
            }

            return res;
        }


        private IExportToolHelper GetExportToolHelper(ResourceConnection.ConnectionType connectionType)
        {
            if (connectionType == ResourceConnection.ConnectionType.Database)
            {
                return new ExportToolHelperDorrinex(_mandant, _baseConfig);
            }
            else if (connectionType == ResourceConnection.ConnectionType.Akte)
            {
                return GetAkteHelperByReflection();
            }
            return null;
        }

        private IExportToolHelper GetAkteHelperByReflection()
        {
            // The 32-bit registry view is tried first, then the native one. Registry.GetValue
            // returns null when the key is missing and the given default "" when the value is
            // missing.
            object aktenpath = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\App Paths\\10it.exe", "Path", "");

            if (aktenpath == null || string.IsNullOrEmpty(aktenpath.ToString()))
            {
                aktenpath = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\10it.exe", "Path", "");
            }
            // The helper assembly is loaded from a fixed subpath of the registered application
            // directory.
            string dllPath = Path.Combine(aktenpath.ToString(), "Assemblies\\WAC.Business.Common.ReweExportTool.dll");

            Assembly a = Assembly.LoadFile(dllPath);

            // CreateInstance returns null if the type is not found; the helper is then null and
            // ReadInfoParams yields no configs.
            return (IExportToolHelper)a.CreateInstance("WAC.Business.Common.ReweExportTool.ExportToolHelper");
        }

        #endregion //Private helper methods
    }
}
