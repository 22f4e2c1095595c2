/*
 * Exports one client's accounting data to semicolon-separated text files: company and fiscal-year
 * settings, account master data, postings, group totals, open items and cost centres, plus control
 * files for ZBR and migration runs. The constructor reads the date range and flags from the
 * arguments. AnalyzeDataForCompleteCopy must run next, while the action journal is locked, because
 * it sets _needProjectDelete and opens the gate that the main Write methods check. Incremental
 * runs combine a project read of newer periods with journal changes since the last sync. Account
 * and posting writers share GUID sets and uniqueness flags, and WriteSachKonto fills the account
 * cache that WriteBuchung reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Globalization;
using Enums = RConnect.Definitions.Enums;

using Dorrinex.Framework.Base;
using Dorrinex.Diagnostics;
using RConnect.Definitions.Fibu;
using RConnect.Definitions;


namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// One instance serves one export run. The GUID sets, uniqueness flags, message buffer and
    /// chart-of-accounts set only grow, so GUIDs written in an earlier call on the same instance
    /// count as duplicates in later calls.
    /// </summary>
    public class ExportToolExport
    {
        public string FileName { get; set; }

        /// <summary>
        /// Written into the Firma line of the company file as exportVersion. It is the only version
        /// marker in any of the exported files.
        /// </summary>
        public const int ExportVersion = 1;

        /// <summary>
        /// UTF8Encoding(false) writes no byte order mark, so each file starts directly with its
        /// first header or record line. Every StreamWriter in this class uses this encoding.
        /// </summary>
        public static readonly System.Text.Encoding UTF8WITHOUTBOM = new System.Text.UTF8Encoding(false);

        /// <summary>
        /// Fixed de-DE culture for dates and amounts in the account, posting and control files,
        /// independent of the machine's culture. The "d" format gives day.month.year with two-digit
        /// day and month, and amounts use a decimal comma, so 1234.5 becomes 1234,5.
        /// </summary>
        private static readonly CultureInfo _germanCultureInfo = new CultureInfo("de-DE");

        /// <summary>
        /// Kept after construction because WriteTwinfieldMigrationControlFile reads further named
        /// arguments from it when it runs.
        /// </summary>
        private readonly ArgsHelper _argsHelper;

        /// <summary>
        /// Only WriteGruppensummen and WriteOPDatenOffen test the client for null. Every other
        /// method calls it directly, so they expect the constructor to have received one.
        /// </summary>
        private readonly IMandant _mandant;
        /// <summary>
        /// Begin of the fiscal year given as the WjBeginn argument. It is used only as a threshold:
        /// journal changes to accounts of an earlier fiscal year, or to postings of an earlier
        /// month, set _recognizedChangesInPrevWj.
        /// </summary>
        private readonly DateTime _wjBeginn;
        /// <summary>
        /// True when the forcedCompleteCopy argument is present. AnalyzeDataForCompleteCopy then
        /// requests a full copy even when the action journal could supply the changes.
        /// </summary>
        private readonly bool _forcedCompleteCopy;
        /// <summary>
        /// Gate for WriteFirmenDatenMandant, WriteKontenStammdaten and WriteBuchungen, and also
        /// required by IsExportSuccessful. It becomes true only after AnalyzeDataForCompleteCopy
        /// has finished while the journal was locked for synchronisation.
        /// </summary>
        private bool _didDataAnalysis;

        /// <summary>
        /// Requested export range from the von and bis arguments. The analysis treats MinValue as
        /// not supplied. The posting paths round both bounds down to the first of their month, and
        /// the account paths round them to the begin of their fiscal year.
        /// </summary>
        private readonly DateTime _vonDate = DateTime.MinValue;
        /// <summary>
        /// Besides the range, this bound is the reference date for cost centres in
        /// WriteKostenStellenStammdaten. It is also used to compute the current period of the last
        /// fiscal year in WriteFirmenDatenMandant.
        /// </summary>
        private readonly DateTime _bisDate = DateTime.MinValue;

        /// <summary>
        /// Field separator of every file except the group totals. Free-text fields go through
        /// PrepareStringForCSVOutput, so a semicolon inside them does not end the field.
        /// </summary>
        private const string SEPARATOR = ";";
        /// <summary>
        /// Group-total lines written by WriteGruppensummen use commas instead of semicolons.
        /// </summary>
        private const string GRUSU_SEPARATOR = ",";
        /// <summary>
        /// Separates several values inside one key=value field, as in the Buchungskreis list of an
        /// Auswertungskreis line.
        /// </summary>
        private const string SEPARATOR_ListValues = ",";

        /// <summary>
        /// AnalyzeDataForCompleteCopy sets this to true when the receiver must drop its data and
        /// reload; only the constructor sets it to false. It is written as needDomainDelete, forces
        /// the full branches in WriteKontenStammdaten and WriteBuchungen, and is returned by
        /// WasCompleteCopyRecognized.
        /// </summary>
        private bool _needProjectDelete;
        /// <summary>
        /// Set by the journal readers when a change belongs to a period before _wjBeginn, and read
        /// through WhereChangesInPrevWjRecognized. Nothing in the class resets it.
        /// </summary>
        private bool _recognizedChangesInPrevWj;
        /// <summary>
        /// True when the twinfieldMigration argument is present. It lets WriteFirmenDatenMandant
        /// run without a prior analysis.
        /// </summary>
        private readonly bool _isTwinfieldMigration;

        /// <summary>
        /// Numbers of the charts of accounts whose group totals WriteGruppensummen has already
        /// written. Its count also decides whether the output file is appended to.
        /// </summary>
        private readonly HashSet<int> _hashSetKR = new HashSet<int>();
        /// <summary>
        /// GUIDs of the postings written in this run. A second occurrence clears
        /// _AllBuchungsGuidsWhereUnique.
        /// </summary>
        private readonly HashSet<Guid> _hashSetBuchungsGuids = new HashSet<Guid>();
        /// <summary>
        /// Posting-detail (KZ) GUIDs seen so far. A repeat clears _AllKZGuidsWhereUnique.
        /// </summary>
        private readonly HashSet<Guid> _hashSetKZGuids = new HashSet<Guid>();
        /// <summary>
        /// Sach- and Personenkonten share this one set, so a Sachkonto and a Personenkonto with the
        /// same GUID also count as a duplicate.
        /// </summary>
        private readonly HashSet<Guid> _hashSetKontoGuids = new HashSet<Guid>();

        /// <summary>
        /// All three flags start true and are only ever set to false. Once a flag is false, the
        /// matching writer skips every later line, and the IsExportSuccessful methods report
        /// failure.
        /// </summary>
        private bool _AllBuchungsGuidsWhereUnique = true;
        private bool _AllKZGuidsWhereUnique = true;
        private bool _AllKontoGuidsWhereUnique = true;

        /// <summary>
        /// Account data keyed by fiscal year and account number. WriteSachKonto adds entries, and
        /// WriteBuchung and WriteOPDatenOffen read their account columns from it.
        /// </summary>
        private readonly KontoDataCache _kontoDataCache = new KontoDataCache();

        /// <summary>
        /// Collects one message per duplicate GUID, each ended by a vertical bar. GetMessages
        /// returns the whole text.
        /// </summary>
        private readonly StringBuilder _Messages = new StringBuilder();

        /// <summary>
        /// Reads every run parameter from the argument list once. The named values WjBeginn, von
        /// and bis become dates, and forcedCompleteCopy and twinfieldMigration become flags. The
        /// result properties start as unsuccessful with MinValue dates until a writer completes.
        /// </summary>
        public ExportToolExport(IMandant mandant, string[] args)
        {
            Static.Trace.TraceInformation("Entering Common.Business.ReWe.ExportTool ExportToolExeBo");

            _mandant = mandant;
            // Construction continues with a null client; only the trace records it.
            if (_mandant == null)
            {
                Static.Trace.TraceInformation("ExportToolExport: Mandant is null!");
            }

            _argsHelper = new ArgsHelper(args);
            _argsHelper.GetValueFromArgs("WjBeginn", out _wjBeginn);
            _argsHelper.GetValueFromArgs("von", out _vonDate);
            _argsHelper.GetValueFromArgs("bis", out _bisDate);
            _forcedCompleteCopy = _argsHelper.IsExportFromArgs("forcedCompleteCopy");
            _isTwinfieldMigration = _argsHelper.IsExportFromArgs("twinfieldMigration");

            _needProjectDelete = false;
            _didDataAnalysis = false;

            // The success flags stay false until WriteBuchungen or WriteKontenStammdaten closes
            // its file without an exception. A caller can therefore tell a skipped or failed
            // export from a completed one.
            LastSyncSuccessBuchungen = false;
            LastSyncSuccessKonten = false;

            LastVonBuchungsDate = DateTime.MinValue;
            LastBisBuchungsDate = DateTime.MinValue;
            LastVonKontenDate = DateTime.MinValue;
            LastBisKontenDate = DateTime.MinValue;
        }

        /// <summary>
        /// WriteKontenStammdaten sets this to veAlle for a full export and veNeu for an incremental
        /// one. It stays unchanged when that method writes only the header lines, for instance when
        /// the last sync status is not 0.
        /// </summary>
        public SynchronizationVariant LastSyncVarianteKonto { get; private set; }
        /// <summary>
        /// Same meaning for the postings file; set only by WriteBuchungen.
        /// </summary>
        public SynchronizationVariant LastSyncVarianteBuchungen { get; private set; }

        public bool LastSyncSuccessBuchungen { get; private set; }
        public bool LastSyncSuccessKonten { get; private set; }
        /// <summary>
        /// The month-start range that WriteBuchungen actually used. The Konten pair is set by
        /// WriteKontenStammdaten.
        /// </summary>
        public DateTime LastVonBuchungsDate { get; private set; }
        public DateTime LastBisBuchungsDate { get; private set; }
        public DateTime LastVonKontenDate { get; private set; }
        public DateTime LastBisKontenDate { get; private set; }

        /// <summary>
        /// Returns the duplicate messages as one string, which is empty when every GUID was unique.
        /// </summary>
        public string GetMessages()
        {
            return _Messages.ToString();
        }

        /// <summary>
        /// The result reflects only what has been written so far, so it belongs after the last
        /// Write call of the run.
        /// </summary>
        public bool IsExportSuccessful()
        {
            // A normal export also requires a completed analysis. The ZBR and migration checks
            // below only require unique GUIDs.
            return _didDataAnalysis
                   && _AllBuchungsGuidsWhereUnique
                   && _AllKZGuidsWhereUnique
                   && _AllKontoGuidsWhereUnique;
        }

        /// <summary>
        /// Used for ZBR runs. Their writers, WriteKontenStammdatenForZBR and WriteBuchungenForZBR,
        /// do not depend on AnalyzeDataForCompleteCopy.
        /// </summary>
        public bool IsExportSuccessfulForZBR()
        {
            return _AllBuchungsGuidsWhereUnique
                   && _AllKZGuidsWhereUnique
                   && _AllKontoGuidsWhereUnique;
        }

        /// <summary>
        /// Same check for the migration writers, which also run without the analysis.
        /// </summary>
        public bool IsExportSuccessfulForTwinfieldMigration()
        {
            return _AllBuchungsGuidsWhereUnique
                   && _AllKZGuidsWhereUnique
                   && _AllKontoGuidsWhereUnique;
        }

        /// <summary>
        /// This decides whether the receiver must delete and fully reload (_needProjectDelete), or
        /// can take the changes since the last sync. The Write methods for accounts and postings do
        /// nothing unless this returned true.
        /// </summary>
        public bool AnalyzeDataForCompleteCopy()
        {
            // Reset first, so a call that fails any of the checks below returns false even after
            // an earlier successful analysis.
            _didDataAnalysis = false;
            // Both bounds must come from the arguments. With either one still at MinValue the
            // analysis is skipped, and the gated writers then do nothing.
            if (_vonDate != DateTime.MinValue
                && _bisDate != DateTime.MinValue)
            {
                string sKanzleiOderMandant;
                // The project is disposed by the using block, and an abstract project is treated
                // like missing access.
                using (IProject project = _mandant.GetProject(ProjektSachgebiet.psFibu, 0))
                {
                    if (project != null
                        && !project.IsAbstract)
                    {
                        // The cast assumes the Fibu project implements IFibuProject. The journal
                        // manager obtained here is released at the end of the block.
                        using (IFibuActionJournalManager actionJournalManager = ((IFibuProject)project).GetFibuActionJournalManager())
                        {
                            if (actionJournalManager != null)
                            {
                                // The analysis only counts when the journal is locked for
                                // synchronisation. Otherwise _didDataAnalysis stays false.
                                if (actionJournalManager.IsLockedForSynchronization(SynchronizationTopic.stFibu))
                                {
                                    // Comparisons are made at month granularity, so any day within
                                    // the month matches.
                                    var vonMonatBeginn = new DateTime(_vonDate.Year, _vonDate.Month, 1);
                                    var bisMonatBeginn = new DateTime(_bisDate.Year, _bisDate.Month, 1);

                                    // With the journal inactive, or a full copy forced by the
                                    // arguments, a full copy is always required.
                                    if (actionJournalManager.IsActionJournalActive(SynchronizationTopic.stFibu,
                                            ActionJournalCriteria.ObjectType.ojTransfer)
                                        && !_forcedCompleteCopy)
                                    {
                                        // These locals receive the last synchronisation range and
                                        // its timestamp through the ref parameters; they start at
                                        // MinValue and 0.
                                        var sinceDate = DateTime.MinValue;
                                        var untilDate = DateTime.MinValue;
                                        var lastSyncDate = DateTime.MinValue;
                                        var lastSyncNanoSeconds = 0;
                                        // A non-zero status leaves _needProjectDelete unchanged,
                                        // which means no delete is requested.
                                        if (actionJournalManager.GetLastSyncStatus(SynchronizationTopic.stFibu,
                                                ActionJournalCriteria.ObjectType.ojTransfer,
                                                ref sinceDate, ref untilDate, ref lastSyncDate, ref lastSyncNanoSeconds) == 0)
                                        {
                                            // Example: the last sync has since-month January and
                                            // until-month March, and the request runs from January
                                            // to May. The since-months match and March precedes
                                            // May, so no delete is requested and WriteBuchungen
                                            // later takes the incremental branch. A request
                                            // starting in February would set _needProjectDelete.
                                            var synchSinceDateMonatBeginn = new DateTime(sinceDate.Year, sinceDate.Month, 1);
                                            var synchUntilDateMonatBeginn = new DateTime(untilDate.Year, untilDate.Month, 1);

                                            // A since-month that differs from the requested start,
                                            // or an until-month later than the requested end,
                                            // requires a full copy. An until-month that equals or
                                            // precedes the requested end allows an incremental
                                            // export from the action journal.
                                            if (synchSinceDateMonatBeginn != vonMonatBeginn)
                                            {
                                                // Different start month: the receiver gets a delete
                                                // request, and WriteBuchungen writes the whole
                                                // requested range.
                                                _needProjectDelete = true;
                                            }
                                            else if (synchUntilDateMonatBeginn < bisMonatBeginn)
                                            {
                                                // ok() just get the recent changes
                                            }
                                            else if (synchUntilDateMonatBeginn > bisMonatBeginn)
                                            {
                                                // The last sync reached beyond the requested end
                                                // month, so the receiver is told to delete and
                                                // reload the requested range in full.
                                                _needProjectDelete = true;
                                            }
                                            else
                                            {
                                                // ok() just get the recent changes
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the transfer journal is inactive or the
                                        // forcedCompleteCopy argument is present.
                                        _needProjectDelete = true;
                                    }

                                    // Set in every branch under the lock, including a non-zero
                                    // sync status. In that case a later writer runs with
                                    // _needProjectDelete false.
                                    _didDataAnalysis = true;
                                }
                                else
                                {
                                    Static.Trace.TraceInformation("AnalyzeDataForCompleteCopy: ActionJournal nicht für Synchronisierung gelockt.");
                                }
                            }
                            else
                            {
                                Static.Trace.TraceInformation("AnalyzeDataForCompleteCopy: ActionJournal konnte nicht geladen werden.");
                            }
                        }
                    }
                    else
                    {
                        // Used only to name the client kind in the trace message. The format
                        // arguments put the number first, but the text shows the kind first.
                        sKanzleiOderMandant = _mandant.IsKanzlei() ? "Kanzlei" : "Mandant";
                        Static.Trace.TraceInformation("Kein Zugriff auf das Fibuprojekt fuer {1} Nr: {0}.", _mandant.MandantNr, sKanzleiOderMandant);
                    }
                }
            }
            else
            {
                Static.Trace.TraceInformation("AnalyzeDataForCompleteCopy: Von- oder Bis-Datum wurde nicht korrekt übergeben: {0}-{1}", _vonDate, _bisDate);
            }
            return _didDataAnalysis;
        }

        /// <summary>
        /// Only free-text fields go through this method. Numbers, GUIDs, dates and the phone and
        /// mail columns are appended without quotes.
        /// </summary>
        private string PrepareStringForCSVOutput(string fieldContent)
        {
            fieldContent = (fieldContent ?? String.Empty);
            StringBuilder sb = new StringBuilder("\"");
            // Every field is wrapped in double quotes, and any semicolon or quote inside it gets a
            // backslash so the reader does not see it as a field end. Example: a;b"c becomes
            // "a\;b\"c". A null value becomes "".
            sb.Append(fieldContent.Replace(SEPARATOR, @"\;").Replace("\"", @"\"""));
            sb.Append("\"");
            return sb.ToString();
        }

        /// <summary>
        /// Takes the first address of the contact as the main one. When the list is empty or its
        /// first entry is null, it returns a new empty Adresse, so callers get an object. The
        /// Adresse list itself must not be null.
        /// </summary>
        private Adresse GetHauptAdresse(IKontakt kontakt)
        {
            Adresse returnValue = null;

            List<Adresse> adressenListe = kontakt.Adresse;
            if (adressenListe.Count > 0)
            {
                returnValue = adressenListe[0];
                if (returnValue != null)
                {
                    return returnValue;
                }
            }
            // The fields of this object go through PrepareStringForCSVOutput, which writes a null
            // as an empty quoted field.
            return new Adresse();
        }

        /// <summary>
        /// Appends the 13 contact columns that follow KontoGuid in a Satzart 2 or 3 line built by
        /// WritePersKonto. The personal account and contact are disposed by their using blocks.
        /// When the account has no personal account, nothing is appended and the line ends after
        /// KontoGuid.
        /// </summary>
        private void WriteKontoStammDatenPersKontoAdressDaten(IKonto kto, StringBuilder exportLine)
        {
            if (kto != null)
            {
                using (IPersKonto persKonto = kto.GetPersKonto())
                {
                    if (persKonto != null)
                    {
                        using (IKontakt kontakt = persKonto.GetKontakt())
                        {
                            if (kontakt != null)
                            {
                                // This separator ends the KontoGuid field that WritePersKonto
                                // wrote just before.
                                if (exportLine.Length > 0)
                                {
                                    exportLine.Append(SEPARATOR);
                                }


                                IKontaktPerson personData = kontakt.PersonDaten;
                                // With no person data, the Anrede field stays empty but its column
                                // is kept.
                                if (personData != null)
                                {
                                    exportLine.Append(PrepareStringForCSVOutput(personData.Anrede));
                                    // Only Anrede is read from the person data, so it is released
                                    // right after.
                                    personData.Dispose();
                                }

                                exportLine.Append(SEPARATOR);
                                exportLine.Append(PrepareStringForCSVOutput(kontakt.Name));
                                exportLine.Append(SEPARATOR);
                                exportLine.Append(PrepareStringForCSVOutput(kontakt.Name2));
                                exportLine.Append(SEPARATOR);
                                exportLine.Append(PrepareStringForCSVOutput(kontakt.Name3));
                                exportLine.Append(SEPARATOR);
                                exportLine.Append(PrepareStringForCSVOutput(kontakt.Name4));
                                // The main address supplies the five columns Land, Bundesland,
                                // Plz, Ort and Strasse.
                                Adresse haupt = this.GetHauptAdresse(kontakt);
                                if (haupt != null)
                                {
                                    exportLine.Append(SEPARATOR);
                                    exportLine.Append(PrepareStringForCSVOutput(haupt.Land));
                                    exportLine.Append(SEPARATOR);
                                    exportLine.Append(PrepareStringForCSVOutput(haupt.Bundesland));
                                    exportLine.Append(SEPARATOR);
                                    exportLine.Append(PrepareStringForCSVOutput(haupt.Plz));
                                    exportLine.Append(SEPARATOR);
                                    exportLine.Append(PrepareStringForCSVOutput(haupt.Ort));
                                    exportLine.Append(SEPARATOR);
                                    exportLine.Append(PrepareStringForCSVOutput(haupt.Strasse));
                                }
                                else
                                {
                                    exportLine.Append(SEPARATOR);
                                    exportLine.Append(SEPARATOR);
                                    exportLine.Append(SEPARATOR);
                                    exportLine.Append(SEPARATOR);
                                    exportLine.Append(SEPARATOR);
                                }

                                // The defaults are empty strings, so a missing phone or mail entry
                                // still leaves its column in place.
                                string sTel1 = string.Empty;
                                string sTel2 = string.Empty;
                                string sEMail = string.Empty;
                                // The communication list must not be null. Each lookup below is a
                                // linear search of it.
                                List<Kommunikation> kommunikationenliste = kontakt.Kommunikation;
                                // The preferred e-mail address is used, otherwise the first one.
                                Kommunikation emailObj = kommunikationenliste.FirstOrDefault(kom => kom.Typ == Enums.KommunikationsTyp.Emailadresse && kom.Bevorzugt);
                                // Example: mail entries A and B, neither preferred, give A. If B
                                // were preferred, B would be taken.
                                if (emailObj == null)
                                {
                                    emailObj = kommunikationenliste.FirstOrDefault(kom => kom.Typ == Enums.KommunikationsTyp.Emailadresse);
                                }
                                if (emailObj != null)
                                {
                                    sEMail = emailObj.Nummer;
                                }
                                // Phone numbers follow the same rule: the preferred phone entry
                                // first, otherwise the first phone entry.
                                Kommunikation telefonObj = kommunikationenliste.FirstOrDefault(kom => kom.Typ == Enums.KommunikationsTyp.Telefon && kom.Bevorzugt);
                                if (telefonObj == null)
                                {
                                    telefonObj = kommunikationenliste.FirstOrDefault(kom => kom.Typ == Enums.KommunikationsTyp.Telefon);
                                }
                                if (telefonObj != null)
                                {
                                    sTel1 = telefonObj.Nummer;
                                }
                                // Tel2 is the first phone entry other than the one chosen for
                                // Tel1.
                                Kommunikation tel2 = kommunikationenliste.FirstOrDefault(kom => kom.Typ == Enums.KommunikationsTyp.Telefon && kom != telefonObj);
                                // Example: phone A not preferred and phone B preferred give Tel1 B
                                // and Tel2 A. With only one phone entry, Tel2 stays empty.
                                if (tel2 != null)
                                {
                                    sTel2 = tel2.Nummer;
                                }

                                exportLine.Append(SEPARATOR);
                                // Phone numbers and e-mail are written without the quoting used
                                // for the other fields.
                                exportLine.Append(sTel1);
                                exportLine.Append(SEPARATOR);
                                exportLine.Append(sTel2);
                                exportLine.Append(SEPARATOR);
                                exportLine.Append(sEMail);
                            }
                            else
                            {
                                // With no contact, the 13 address fields (Anrede through Email)
                                // are written empty, so the column count matches the Satzart 2/3
                                // header.
                                for (var i = 0; i < 13; i++)
                                {
                                    exportLine.Append(SEPARATOR);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the company file. It holds one Firma line, one Wj line per non-plan fiscal year,
        /// one Buchungskreis line per booking circle of the last fiscal year, and one
        /// Auswertungskreis line per evaluation circle. Every line is key=value pairs joined by
        /// semicolons, and each line is also echoed to the console and the trace.
        /// </summary>
        public void WriteFirmenDatenMandant(string fileName, bool ignoreDataAnalysisState = false)
        {
            // Without a prior analysis nothing is written, because needDomainDelete would be
            // meaningless. A migration run or the explicit flag skips this check.
            if (!_didDataAnalysis && !_isTwinfieldMigration && !ignoreDataAnalysisState)
            {
                // The file is not created in this case, so an older file of the same name stays as
                // it was.
                Static.Trace.TraceInformation("Export Firmendaten: Datenanalyse fehlt!");
                return;
            }

            // zum vorinitialisieren:
            _mandant.GetAuswertungskreisHandelsbilanz(DateTime.MinValue);
            _mandant.GetAuswertungskreisSteuerbilanz(DateTime.MinValue);


            // Any exception in this block, from file access or from the project API, is rethrown
            // as a plain Exception whose message carries the innermost exception.
            try
            {
                // The file is created or overwritten before the project is checked, so without
                // project access an empty file remains.
                using (StreamWriter outFile = new StreamWriter(fileName, false, UTF8WITHOUTBOM))
                {
                    using (IProject prj = _mandant.GetProject(ProjektSachgebiet.psFibu, 0))
                    {
                        if (prj != null)
                        {
                            if (!prj.IsAbstract)
                            {
                                var outputLine = new StringBuilder();
                                // Example line for client 7 with a delete request:
                                // type=Firma;mandNr=7;needDomainDelete=1;exportVersion=1.
                                outputLine.Append("type=");
                                outputLine.Append("Firma");
                                outputLine.Append(SEPARATOR);
                                outputLine.Append("mandNr=");
                                outputLine.Append(_mandant.MandantNr);
                                outputLine.Append(SEPARATOR);
                                outputLine.Append("needDomainDelete=");
                                // This tells the receiver to drop its copy before import. It is
                                // set only by AnalyzeDataForCompleteCopy.
                                outputLine.Append(_needProjectDelete ? "1" : "0");
                                outputLine.Append(SEPARATOR);
                                // The version is the last field, so this line has no trailing
                                // separator.
                                outputLine.AppendFormat("exportVersion={0}", ExportVersion);

                                Console.WriteLine("Line:{0}", outputLine);
                                Static.Trace.TraceInformation("Line:{0}", outputLine);

                                outFile.WriteLine(outputLine.ToString());
                                outputLine.Clear();

                                IFibuProject prjFibu = (IFibuProject)prj;
                                // The last fiscal year identifies the one whose current period may
                                // be replaced below. The loop needs this value to be non-null.
                                IWirtschaftsjahr lastWJ = prjFibu.GetLastWJ();

                                // Enumerating the project yields its fiscal years. Each is
                                // disposed, either at the end of the loop body or before continue.
                                foreach (IWirtschaftsjahr wj in prjFibu)
                                {
                                    // Plan years are skipped and released here, because the loop
                                    // body further down, which would dispose them, is not reached.
                                    if (wj.Typ == WirtschaftsjahrTyp.wtPlanjahr)
                                    {
                                        wj.Dispose();
                                        continue;
                                    }

                                    // The default is the period stored with the fiscal year. Only
                                    // the last year that contains _bisDate is recalculated.
                                    int aktuellePeriode = wj.AktuellePeriode;
                                    if (wj.Beginn == lastWJ.Beginn
                                        && wj.Beginn <= _bisDate
                                        && _bisDate <= wj.Ende)
                                    {
                                        // This computes the 1-based period of _bisDate within the
                                        // last fiscal year, counted from its begin month. Example:
                                        // the year begins in April (4) and _bisDate is in February
                                        // (2), so (2 - 4 + 12) % 12 + 1 = 11. A January begin with
                                        // a January date gives 1.
                                        aktuellePeriode = _bisDate.Month > 12 ? _bisDate.Month : (_bisDate.Month - wj.Beginn.Month + 12) % 12 + 1;
                                    }

                                    outputLine.Append("type=");
                                    outputLine.Append("Wj");
                                    outputLine.Append(SEPARATOR);

                                    outputLine.Append("von=");
                                    // ToShortDateString uses the current culture here, unlike the
                                    // de-DE dates in the account and posting files.
                                    outputLine.Append(wj.Beginn.ToShortDateString());
                                    outputLine.Append(SEPARATOR);

                                    outputLine.Append("bis=");
                                    outputLine.Append(wj.Ende.ToShortDateString());
                                    outputLine.Append(SEPARATOR);

                                    outputLine.Append("aktPeriode=");
                                    outputLine.Append(aktuellePeriode.ToString());
                                    outputLine.Append(SEPARATOR);

                                    int krNummer = 0;
                                    string krBezeichnung = string.Empty;
                                    // Without a chart of accounts, krNummer is 0 and krBezeichnung
                                    // is empty. A 0 also marks a missing origin chart further
                                    // down.
                                    IKontenrahmen kr = wj.GetKontenrahmen();
                                    if (kr != null)
                                    {
                                        krNummer = kr.Nummer;
                                        krBezeichnung = kr.Bezeichnung;
                                    }
                                    outputLine.Append("krNummer=");
                                    outputLine.Append(krNummer.ToString());
                                    outputLine.Append(SEPARATOR);

                                    outputLine.Append("krBezeichnung=");
                                    outputLine.Append(krBezeichnung.ToString());
                                    outputLine.Append(SEPARATOR);

                                    // Open-item management is written as 1 or 0 in the Wj line.
                                    if (wj.HasOPVerwaltung())
                                    {
                                        outputLine.Append("opVerwaltung=1");
                                    }
                                    else
                                    {
                                        outputLine.Append("opVerwaltung=0");
                                    }
                                    outputLine.Append(SEPARATOR);

                                    // ABC analysis thresholds: four creditor limits and four
                                    // debtor limits, each followed by whether gross amounts are
                                    // used. The setting object must not be null.
                                    var cfg = wj.GetAbcAnalyseEinstellung();

                                    outputLine.Append("kredGrenzeA=");
                                    outputLine.Append(cfg.KreditorGruppeA);
                                    outputLine.Append(SEPARATOR);

                                    outputLine.Append("kredGrenzeB=");
                                    outputLine.Append(cfg.KreditorGruppeB);
                                    outputLine.Append(SEPARATOR);

                                    outputLine.Append("kredGrenzeC=");
                                    outputLine.Append(cfg.KreditorGruppeC);
                                    outputLine.Append(SEPARATOR);

                                    outputLine.Append("kredGrenzeD=");
                                    outputLine.Append(cfg.KreditorGruppeD);
                                    outputLine.Append(SEPARATOR);

                                    outputLine.Append("kredBrutto=");
                                    outputLine.Append(cfg.KreditorBrutto ? "1" : "0");
                                    outputLine.Append(SEPARATOR);


                                    outputLine.Append("debGrenzeA=");
                                    outputLine.Append(cfg.DebitorGruppeA);
                                    outputLine.Append(SEPARATOR);

                                    outputLine.Append("debGrenzeB=");
                                    outputLine.Append(cfg.DebitorGruppeB);
                                    outputLine.Append(SEPARATOR);

                                    outputLine.Append("debGrenzeC=");
                                    outputLine.Append(cfg.DebitorGruppeC);
                                    outputLine.Append(SEPARATOR);

                                    outputLine.Append("debGrenzeD=");
                                    outputLine.Append(cfg.DebitorGruppeD);
                                    outputLine.Append(SEPARATOR);

                                    outputLine.Append("debBrutto=");
                                    outputLine.Append(cfg.DebitorBrutto ? "1" : "0");
                                    outputLine.Append(SEPARATOR);

                                    int krUrspruenglich = (kr != null ? kr.UrsprungsKontenrahmenNr : 0); // 0: zeigt keine Ursprungskontenrahmenzuordnung
                                    outputLine.Append("ursprungsKrNummer=");
                                    // This is the last field, so the Wj line has no trailing
                                    // separator, unlike the Buchungskreis and Auswertungskreis
                                    // lines.
                                    outputLine.Append(krUrspruenglich.ToString());

                                    Console.WriteLine("Line:{0}", outputLine.ToString());
                                    Static.Trace.TraceInformation("Line:{0}", outputLine.ToString());

                                    outFile.WriteLine(outputLine.ToString());
                                    outputLine.Clear();

                                    wj.Dispose();
                                }
                                outputLine.Clear();

                                // Buchungskreisstammdaten (muss eigentlich einmal pro Mandant geschrieben werden)
                                IWirtschaftsjahr wj1 = prjFibu.GetLastWJ();
                                // Without a last fiscal year no Buchungskreis lines are written,
                                // but the Auswertungskreis lines below still are.
                                if (wj1 != null)
                                {
                                    // Booking circles are loaded as of the begin of the last
                                    // fiscal year.
                                    ICollection<Buchungskreis> buchungskreise = _mandant.LoadBuchungskreise(wj1.Beginn);
                                    foreach (Buchungskreis buku in buchungskreise)
                                    {
                                        outputLine.Append("type=");
                                        outputLine.Append("Buchungskreis");
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("nummer=");
                                        outputLine.Append(buku.Nummer.ToString());
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("bezeichnung=");
                                        outputLine.Append(buku.Bezeichnung);
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("kostAnbindung=");
                                        // These values go through ToString().ToLower(), so a
                                        // boolean appears as true or false rather than 1 or 0.
                                        outputLine.Append(buku.KostAnbindung.ToString().ToLower());
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("opVerwaltung=");
                                        outputLine.Append(buku.OPVerwaltung.ToString().ToLower());
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("useColor=");
                                        outputLine.Append(buku.UseColor.ToString().ToLower());
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("RGB_Red=");
                                        // The colour components are written as stored, each under
                                        // its own key.
                                        outputLine.Append(buku.RGBColor_Red);
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("RGB_Green=");
                                        outputLine.Append(buku.RGBColor_Green);
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("RGB_Blue=");
                                        outputLine.Append(buku.RGBColor_Blue);
                                        outputLine.Append(SEPARATOR);


                                        Console.WriteLine("Line:{0}", outputLine.ToString());
                                        Static.Trace.TraceInformation("Line:{0}", outputLine.ToString());

                                        outFile.WriteLine(outputLine.ToString());
                                        outputLine.Clear();
                                    }
                                    wj1.Dispose();
                                }
                                outputLine.Clear();

                                // dann noch die ganzen Auswertungskreise:
                                ICollection<Auswertungskreis> AuswertungskreisListe = _mandant.LoadAuswertungskreise();
                                // A null list means the evaluation circles are not loaded yet. An
                                // empty list is taken as it is.
                                if (AuswertungskreisListe == null)
                                {
                                    // noch nicht geladen: global alle Auswertungskreise lesen
                                    AuswertungskreisListe = prjFibu.GetAuswertungskreise(TargetTopic.ttgalle);
                                }
                                // If the global read also returns null, no Auswertungskreis lines
                                // are written.
                                if (AuswertungskreisListe != null)
                                {
                                    foreach (Auswertungskreis auswka in AuswertungskreisListe)
                                    {
                                        outputLine.Append("type=");
                                        outputLine.Append("Auswertungskreis");
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("id=");
                                        outputLine.Append(auswka.AuswertungskreisID.ToString());
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("bezeichnung=");
                                        outputLine.Append(auswka.Bezeichnung);
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("bilanzierungsArt=");
                                        // The balance type is written as its numeric enum value.
                                        outputLine.Append((int)auswka.BilanzierungsArt);
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("isStartUp=");
                                        outputLine.Append(auswka.IsStartUp.ToString().ToLower());
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("isStartUpBilanz=");
                                        outputLine.Append(auswka.IsStartUpBilanz.ToString().ToLower());
                                        outputLine.Append(SEPARATOR);

                                        // The Buchungskreis collection of the circle must not be
                                        // null.
                                        ICollection<Buchungskreis> buKreise = auswka.Buchungskreise;
                                        StringBuilder buKreise_tmp = new StringBuilder();
                                        foreach (var buKreis in buKreise)
                                        {
                                            // The key is written only when at least one
                                            // Buchungskreis exists. Otherwise the whole field is
                                            // left out of the line.
                                            if (buKreise_tmp.Length == 0)
                                            {
                                                buKreise_tmp.Append("auswertungsKreisBuKreise=");
                                            }
                                            else
                                            {
                                                buKreise_tmp.Append(SEPARATOR_ListValues);
                                            }
                                            buKreise_tmp.Append(buKreis.Nummer);
                                        }
                                        // Example: an evaluation circle with booking circles 1 and
                                        // 3 gets the field auswertungsKreisBuKreise=1,3. One with
                                        // no booking circles gets no such field, so its line has
                                        // one field fewer.
                                        if (buKreise_tmp.Length > 0)
                                        {
                                            outputLine.Append(buKreise_tmp.ToString());
                                            outputLine.Append(SEPARATOR);
                                        }

                                        outputLine.Append("useColor=");
                                        outputLine.Append(auswka.UseColor.ToString().ToLower());
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("RGB_Red=");
                                        outputLine.Append(auswka.RGBColor_Red);
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("RGB_Green=");
                                        outputLine.Append(auswka.RGBColor_Green);
                                        outputLine.Append(SEPARATOR);

                                        outputLine.Append("RGB_Blue=");
                                        outputLine.Append(auswka.RGBColor_Blue);
                                        outputLine.Append(SEPARATOR);


                                        Console.WriteLine("Line:{0}", outputLine.ToString());
                                        Static.Trace.TraceInformation("Line:{0}", outputLine.ToString());

                                        outFile.WriteLine(outputLine.ToString());
                                        outputLine.Clear();
                                    }
                                    outputLine.Clear();
                                }
                            }
                        }
                        else
                        {
                            Static.Trace.TraceInformation("Kein Zugriff auf das Fibuprojekt fuer Mandant Nr: {0}. Benutzerdaten ok?", _mandant.MandantNr);
                        }
                    }
                    outFile.Close();
                }
            }
            catch (Exception e)
            {
                // GetBaseException returns the innermost exception, whose text ends up in the
                // message of the new one.
                throw new Exception(string.Format("Fehler beim Schreiben der Firmenstamm-Export-Datei: {0}", e.GetBaseException()));
            }
        }

        /// <summary>
        /// Writes the ZBR control file: one header line and one Base record with the range as de-DE
        /// short dates and OnlyUpdateExistingReceipts set. It uses neither the client nor the
        /// analysis.
        /// </summary>
        public void WriteZBRControlFile(string zbrControlFileName, DateTime fromDateForZBR, DateTime toDateForZBR)
        {
            try
            {
                using (StreamWriter outFile = new StreamWriter(zbrControlFileName, false, UTF8WITHOUTBOM))
                {
                    // Each Satzart header line names the columns of the record type that appears
                    // as the first field of a data line.
                    outFile.WriteLine("Satzart Base;From;To;OnlyUpdateExistingReceipts");

                    var sb = new StringBuilder();
                    sb.Append("Base;");
                    // Example: a range from the 1st of March to the 31st of May gives
                    // Base;01.03.<year>;31.05.<year>;1.
                    sb.Append(fromDateForZBR.ToString("d", _germanCultureInfo));
                    sb.Append(";");
                    sb.Append(toDateForZBR.ToString("d", _germanCultureInfo));
                    sb.Append(";");
                    // The 1 sets OnlyUpdateExistingReceipts. AppendLine followed by WriteLine adds
                    // an empty line after the record.
                    sb.AppendLine("1");
                    outFile.WriteLine(sb.ToString());
                    sb.Clear();

                    outFile.Close();
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Fehler beim Schreiben der ZBR-Steuerungsdatei: {0}", e.GetBaseException()));
            }
        }

        /// <summary>
        /// Writes the migration control file: two header lines, then a Prov record with the
        /// provisioning mail and a Testing record with two test identifiers. The values are written
        /// without quoting or escaping.
        /// </summary>
        public void WriteTwinfieldMigrationControlFile(string twinfieldMigrationFileName)
        {
            try
            {
                // The arguments are written to the control file exactly as given.
                _argsHelper.GetValueFromArgs("clientMailForProvisioning", out string clientMailForProvisioning);
                _argsHelper.GetValueFromArgs("twinfieldAOCOrganizationIdForTesting", out string twinfieldAOCOrganizationIdForTesting);
                _argsHelper.GetValueFromArgs("SevDeskAccessAPIKeyForTesting", out string sevDeskAccessAPIKeyForTesting);

                using (StreamWriter outFile = new StreamWriter(twinfieldMigrationFileName, false, UTF8WITHOUTBOM))
                {
                    // Both header lines come before both records, in the same order as the
                    // records.
                    outFile.WriteLine("Satzart Prov;MandEMail");
                    outFile.WriteLine("Satzart Testing;TwinfieldAOCOrganizationIdForTesting;SevDeskAccessAPIKeyForTesting");

                    var sb = new StringBuilder();
                    sb.Append("Prov");
                    sb.Append(";");
                    // AppendLine ends the Prov record inside the builder, so both records go out
                    // in one WriteLine call. That call adds an empty line at the end.
                    sb.AppendLine(clientMailForProvisioning);
                    sb.Append("Testing");
                    sb.Append(";");
                    sb.Append(twinfieldAOCOrganizationIdForTesting);
                    sb.Append(";");
                    sb.AppendLine(sevDeskAccessAPIKeyForTesting);
                    outFile.WriteLine(sb.ToString());
                    sb.Clear();

                    outFile.Close();
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Fehler beim Schreiben der TwinfieldMigrations-Steuerungsdatei: {0}", e.GetBaseException()));
            }
        }

        /// <summary>
        /// Writes the account master file for the analysed range. The range is widened to whole
        /// fiscal years. A full export reads every account of those years; an incremental one reads
        /// newer years from the project and changes from the account journal. The choice mirrors
        /// WriteBuchungen, but at fiscal-year granularity and with the ojKonto journal status.
        /// </summary>
        public void WriteKontenStammdaten(string fileName)
        {
            if (!_didDataAnalysis)
            {
                Static.Trace.TraceInformation("Export Kontenstamm: Datenanalyse fehlt!");
                return;
            }
            using (IProject project = _mandant.GetProject(ProjektSachgebiet.psFibu, 0))
            {
                if (project != null)
                {
                    if (!project.IsAbstract)
                    {
                        try
                        {
                            var fibuProject = (IFibuProject)project;
                            using (var fibuActionJournalManager = fibuProject.GetFibuActionJournalManager())
                            {
                                // Without a journal manager or the synchronisation lock, no file
                                // is written and LastSyncSuccessKonten stays as it was.
                                if (fibuActionJournalManager != null
                                    && fibuActionJournalManager.IsLockedForSynchronization(SynchronizationTopic.stFibu))
                                {
                                    try
                                    {
                                        using (var outFile = new StreamWriter(fileName, false, UTF8WITHOUTBOM))
                                        {
                                            // The four header lines are written before any data,
                                            // even when no data line follows.
                                            WriteKontenStammdatenHeaderLines(outFile);

                                            var vonDateTmp = _vonDate;
                                            var bisDateTmp = _bisDate;
                                            // Each call returns the fiscal year containing the
                                            // date. If either is null, only the header lines are
                                            // written, LastSyncVarianteKonto is left unchanged,
                                            // and LastSyncSuccessKonten is still set below.
                                            IWirtschaftsjahr wjMit_vonDate = fibuProject.GetWJ(_vonDate);
                                            IWirtschaftsjahr wjMit_bisDate = fibuProject.GetWJ(_bisDate);
                                            if ((wjMit_vonDate != null)
                                                && (wjMit_bisDate != null))
                                            {
                                                // Both bounds are moved to the begin of their fiscal
                                                // year, so bisDateTmp is the begin, not the end, of
                                                // the year that contains _bisDate. The comparisons
                                                // below work on year begins.
                                                vonDateTmp = wjMit_vonDate.Beginn;
                                                bisDateTmp = wjMit_bisDate.Beginn;
                                                // The incremental path needs an active account
                                                // journal and no delete request from the analysis.
                                                // Otherwise every account of the range is written.
                                                if (fibuActionJournalManager.IsActionJournalActive(SynchronizationTopic.stFibu,
                                                        ActionJournalCriteria.ObjectType.ojKonto)
                                                    && !_needProjectDelete)
                                                {
                                                    var sinceDate = DateTime.MinValue;
                                                    var untilDate = DateTime.MinValue;
                                                    var lastSyncDate = DateTime.MinValue;
                                                    var lastSyncNanoSeconds = 0;
                                                    // A non-zero status writes no accounts beyond the
                                                    // header and leaves LastSyncVarianteKonto unchanged.
                                                    // The same holds when either stored date has no
                                                    // fiscal year.
                                                    if (fibuActionJournalManager.GetLastSyncStatus(SynchronizationTopic.stFibu,
                                                            ActionJournalCriteria.ObjectType.ojKonto,
                                                            ref sinceDate, ref untilDate, ref lastSyncDate, ref lastSyncNanoSeconds) == 0)
                                                    {
                                                        // The stored since and until dates are mapped to
                                                        // their fiscal years, so the comparisons below work
                                                        // on year begins, like vonDateTmp and bisDateTmp.
                                                        IWirtschaftsjahr wjSince = fibuProject.GetWJ(sinceDate);
                                                        IWirtschaftsjahr wjUntil = fibuProject.GetWJ(untilDate);
                                                        if (wjUntil != null
                                                            && wjSince != null)
                                                        {
                                                            var sinceWjBeginn = wjSince.Beginn;
                                                            var untilWjBeginn = wjUntil.Beginn;
                                                            // A first fiscal year that differs from the one the
                                                            // last sync covered leads to a full export of the
                                                            // range.
                                                            if (sinceWjBeginn != vonDateTmp)
                                                            {
                                                                WriteKontenFromProject(outFile, fibuProject, vonDateTmp, bisDateTmp);
                                                                LastSyncVarianteKonto = SynchronizationVariant.veAlle;
                                                            }
                                                            else if (untilWjBeginn < bisDateTmp)
                                                            {
                                                                // Accounts of fiscal years after the last synced one
                                                                // are read in full, starting the day after that year
                                                                // ends. Changes inside the synced years come from
                                                                // the journal.
                                                                var newVonDateTmp = wjUntil.Ende.AddDays(1);
                                                                // Example with calendar years: the request runs from
                                                                // year 1 to year 4, and the last sync covered years
                                                                // 1 and 2. The project pass then runs from the first
                                                                // day of year 3 to the begin of year 4, which
                                                                // selects every account of years 3 and 4.
                                                                WriteKontenFromProject(outFile, fibuProject, newVonDateTmp, bisDateTmp);
                                                                WriteKontenFromActionJournal(outFile, fibuActionJournalManager, lastSyncDate, lastSyncNanoSeconds,
                                                                    sinceWjBeginn, untilWjBeginn);
                                                                LastSyncVarianteKonto = SynchronizationVariant.veNeu;
                                                            }
                                                            else if (untilWjBeginn > bisDateTmp)
                                                            {
                                                                // The last sync reached a later fiscal year than
                                                                // requested, so the whole range is written again.
                                                                WriteKontenFromProject(outFile, fibuProject, vonDateTmp, bisDateTmp);
                                                                LastSyncVarianteKonto = SynchronizationVariant.veAlle;
                                                            }
                                                            else
                                                            {
                                                                // Same first and last fiscal year as the last sync,
                                                                // so only the journal changes are written.
                                                                WriteKontenFromActionJournal(outFile, fibuActionJournalManager, lastSyncDate, lastSyncNanoSeconds,
                                                                    sinceWjBeginn, untilWjBeginn);
                                                                LastSyncVarianteKonto = SynchronizationVariant.veNeu;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    WriteKontenFromProject(outFile, fibuProject, vonDateTmp, bisDateTmp);
                                                    LastSyncVarianteKonto = SynchronizationVariant.veAlle;
                                                }
                                            }
                                            if (wjMit_vonDate != null)
                                            {
                                                wjMit_vonDate.Dispose();
                                            }
                                            if (wjMit_bisDate != null)
                                            {
                                                wjMit_bisDate.Dispose();
                                            }

                                            // These hold the fiscal-year begins when both years
                                            // were found, and the raw arguments otherwise. They
                                            // are set even when no data line was written.
                                            LastVonKontenDate = vonDateTmp;
                                            LastBisKontenDate = bisDateTmp;

                                            outFile.Close();
                                        } // using (StreamWriter outFile ...)
                                        // Success is set only after the file has been closed
                                        // without an exception.
                                        LastSyncSuccessKonten = true;
                                    }
                                    catch (Exception e)
                                    {
                                        throw new Exception(string.Format("Fehler beim Schreiben der Kontenstamm-Export-Datei: {0}", e.GetBaseException()));
                                    }
                                } // using (IFibuActionJournalManager fibuActionJournalManager ...)
                            }
                        }
                        catch (Exception e)
                        {
                            throw new Exception(string.Format("Fehler beim Schreiben der Kontenstamm-Export-Datei: {0}", e.GetBaseException()));
                        }
                    }
                }
                else
                {
                    Static.Trace.TraceInformation("Kein Zugriff auf das Fibuprojekt fuer Mandant Nr: {0}.", _mandant.MandantNr);
                }
            }
        }

        /// <summary>
        /// Writes every Sach-, Debitor- and Kreditorkonto of each non-plan fiscal year that
        /// overlaps the given range, widened to fiscal-year begins. It ignores the analysis, the
        /// journal and the Last properties. Its only effects on this instance are on the GUID sets,
        /// flags, messages and account cache.
        /// </summary>
        public void WriteKontenStammdatenForZBR(string kontenStammFileName, DateTime fromDateForZBR, DateTime toDateForZBR)
        {
            using (IProject project = _mandant.GetProject(ProjektSachgebiet.psFibu, 0))
            {
                if (project != null)
                {
                    if (!project.IsAbstract)
                    {
                        try
                        {
                            var fibuProject = (IFibuProject)project;

                            try
                            {
                                using (StreamWriter outFileKontenStamm = new StreamWriter(kontenStammFileName, false, UTF8WITHOUTBOM))
                                {
                                    WriteKontenStammdatenHeaderLines(outFileKontenStamm);

                                    // If either date lies outside every fiscal year, only the
                                    // header lines are written.
                                    IWirtschaftsjahr wjMitFromDate = fibuProject.GetWJ(fromDateForZBR);
                                    IWirtschaftsjahr wjMitToDate = fibuProject.GetWJ(toDateForZBR);
                                    if ((wjMitFromDate != null)
                                        && (wjMitToDate != null))
                                    {
                                        var fromDate = wjMitFromDate.Beginn;
                                        var toDate = wjMitToDate.Beginn;
                                        WriteKontenFromProject(outFileKontenStamm, fibuProject, fromDate, toDate);
                                    }
                                    if (wjMitFromDate != null)
                                    {
                                        wjMitFromDate.Dispose();
                                    }
                                    if (wjMitToDate != null)
                                    {
                                        wjMitToDate.Dispose();
                                    }
                                    outFileKontenStamm.Close();
                                } // using (StreamWriter outFile ...)
                            }
                            catch (Exception e)
                            {
                                throw new Exception(string.Format("Fehler beim Schreiben der Kontenstamm-Export-Datei für ZBR: {0}", e.GetBaseException()));
                            }
                        }
                        catch (Exception e)
                        {
                            throw new Exception(string.Format("Fehler beim Schreiben der Kontenstamm-Export-Datei für ZBR: {0}", e.GetBaseException()));
                        }
                    }
                }
                else
                {
                    Static.Trace.TraceInformation("Kein Zugriff auf das Fibuprojekt fuer Mandant Nr: {0}. Bei Kontenstamm-Export für ZBR", _mandant.MandantNr);
                }
            }
        }

        /// <summary>
        /// Migration variant of the full account export, using the range from the von and bis
        /// arguments instead of parameters.
        /// </summary>
        public void WriteKontenStammdatenForTwinfieldMigration(string fileName)
        {
            using (IProject project = _mandant.GetProject(ProjektSachgebiet.psFibu, 0))
            {
                if (project != null)
                {
                    if (!project.IsAbstract)
                    {
                        try
                        {
                            var fibuProject = (IFibuProject)project;

                            try
                            {
                                using (StreamWriter outFile = new StreamWriter(fileName, false, UTF8WITHOUTBOM))
                                {
                                    WriteKontenStammdatenHeaderLines(outFile);

                                    var vonDateTmp = _vonDate;
                                    var bisDateTmp = _bisDate;
                                    IWirtschaftsjahr wjMit_vonDate = fibuProject.GetWJ(_vonDate);
                                    IWirtschaftsjahr wjMit_bisDate = fibuProject.GetWJ(_bisDate);
                                    if ((wjMit_vonDate != null)
                                        && (wjMit_bisDate != null))
                                    {
                                        vonDateTmp = wjMit_vonDate.Beginn;
                                        bisDateTmp = wjMit_bisDate.Beginn;
                                        WriteKontenFromProject(outFile, fibuProject, vonDateTmp, bisDateTmp);
                                    }
                                    if (wjMit_vonDate != null)
                                    {
                                        wjMit_vonDate.Dispose();
                                    }
                                    if (wjMit_bisDate != null)
                                    {
                                        wjMit_bisDate.Dispose();
                                    }
                                    outFile.Close();
                                } // using (StreamWriter outFile ...)
                            }
                            catch (Exception e)
                            {
                                throw new Exception(string.Format("Fehler beim Schreiben der Kontenstamm-Export-Datei: {0}", e.GetBaseException()));
                            }
                        }
                        catch (Exception e)
                        {
                            throw new Exception(string.Format("Fehler beim Schreiben der Kontenstamm-Export-Datei: {0}", e.GetBaseException()));
                        }
                    }
                }
                else
                {
                    Static.Trace.TraceInformation("Kein Zugriff auf das Fibuprojekt fuer Mandant Nr: {0}.", _mandant.MandantNr);
                }
            }
        }

        /// <summary>
        /// Writes four header lines: record types 1, 2 and 3 for Sachkonto, debtor and creditor
        /// lines, and KtoDelete for removed accounts.
        /// </summary>
        private static void WriteKontenStammdatenHeaderLines(StreamWriter outfile)
        {
            // A Satzart 1 line has eight data columns after the type. Satzart 2 and 3 lines have
            // five shared columns plus the thirteen contact columns.
            outfile.WriteLine("Satzart 1;WJ;Kontonummer;KurzBezeichnung;LangBezeichnung;KontoGuid;IsFinanzkonto;IsSteuerkonto;Bilanzbereich");
            outfile.WriteLine("Satzart 2;WJ;Kontonummer;KurzBezeichnung;LangBezeichnung;KontoGuid;Anrede;Nachname;Vorname;Aresszeile3;Branche;Land;Bundesland;Plz;Ort;Strasse;Tel1;Tel2;Email");
            outfile.WriteLine("Satzart 3;WJ;Kontonummer;KurzBezeichnung;LangBezeichnung;KontoGuid;Anrede;Nachname;Vorname;Aresszeile3;Branche;Land;Bundesland;Plz;Ort;Strasse;Tel1;Tel2;Email");
            outfile.WriteLine("Satzart KtoDelete;KontoGuid");
        }

        /// <summary>
        /// Makes three passes over the journal, one per account kind, so the journal part of the
        /// file lists changed Sachkonten first, then debtors, then creditors. It throws when the
        /// writer or the manager is null and writes nothing when the journal is not locked.
        /// </summary>
        private void WriteKontenFromActionJournal(StreamWriter outfile, IFibuActionJournalManager actionJournalManager,
                                                DateTime timeStamp, int timeStampNanoSeconds,
                                                DateTime correctedOldVonDate, DateTime correctedOldBisDate)
        {
            if ((outfile != null)
                && (actionJournalManager != null))
            {
                if (actionJournalManager.IsLockedForSynchronization(SynchronizationTopic.stFibu))
                {
                    // One progress object is shared by all three passes, so Current keeps counting
                    // across them. It is created with the fixed value 1000 rather than the number
                    // of entries.
                    var progress = new ProgressEventArgs("", "", "Export Konten...", 0, 1000);

                    this.WriteKontenFromActionJournalKontoArt(outfile, actionJournalManager,
                                                timeStamp, timeStampNanoSeconds,
                                                ActionJournalCriteria.ObjectType.ojKonto, KontoArt.kaSach, progress);
                    this.WriteKontenFromActionJournalKontoArt(outfile, actionJournalManager,
                                                timeStamp, timeStampNanoSeconds,
                                                ActionJournalCriteria.ObjectType.ojDebitor, KontoArt.kaDebitor, progress);
                    this.WriteKontenFromActionJournalKontoArt(outfile, actionJournalManager,
                                                timeStamp, timeStampNanoSeconds,
                                                ActionJournalCriteria.ObjectType.ojKreditor, KontoArt.kaKreditor, progress);

                    progress.MaxCount = 0; // to close progressbar
                    ApplicationFactory.Application.OnRaiseProgress(this, progress);
                }
            }
            else
            {
                throw new ArgumentNullException("outfile oder actionJournalManager ist null!");
            }
        }

        /// <summary>
        /// Reads the journal entries of one object type that were stamped before the lock. It
        /// writes account lines of the given kind for added or changed accounts and delete records
        /// for removed ones.
        /// </summary>
        private void WriteKontenFromActionJournalKontoArt(StreamWriter outfile, IFibuActionJournalManager actionJournalManager,
                                        DateTime timeStamp, int timeStampNanoSeconds,
                                        ActionJournalCriteria.ObjectType objectType, KontoArt kontoArt,
                                        ProgressEventArgs progress)
        {
            var ajc = new ActionJournalCriteria();
            ajc.ObjektTypeCriteria = objectType;
            // Only journal entries stamped before the synchronisation lock, relative to the last
            // sync time including nanoseconds, are returned. This excludes changes made while the
            // export runs.
            ajc.TimeStampFilterModeCriteria = ActionJournalCriteria.TimeStampFilterMode.TimeStampBeforeFilterLock;
            ajc.TimeStamp = timeStamp;
            ajc.TimeStampNanoSeconds = timeStampNanoSeconds;

            using (var actionJournalContainer = actionJournalManager.GetContainer(ajc))
            {
                // A missing container throws, and WriteKontenStammdaten reports that as an export
                // error. The postings journal reader, by contrast, just writes nothing in this
                // case.
                if (actionJournalContainer != null)
                {
                    foreach (IFibuActionJournalEntry actionJournalEntry in actionJournalContainer)
                    {
                        // Progress is raised once per journal entry, before Current is increased.
                        ApplicationFactory.Application.OnRaiseProgress(this, progress);
                        progress.Current++;

                        if ((actionJournalEntry.ActionType == ActionJournalCriteria.ActionType.atAdd)
                            || (actionJournalEntry.ActionType == ActionJournalCriteria.ActionType.atChange))
                        {
                            IKonto kto = null;
                            // Each pass handles one account kind. Entries whose account cannot be
                            // loaded, or whose kind differs from this pass, are skipped so that an
                            // account is not written twice.
                            if (!actionJournalEntry.TryGetKonto(ref kto)
                                || (kontoArt != kto.KontoArt))
                            {
                                if (kto != null)
                                {
                                    kto.Dispose();
                                }
                                continue;
                            }
                            // The fiscal year is needed only for the comparison with _wjBeginn and
                            // is disposed right after.
                            using (IWirtschaftsjahr wj = kto.GetWJ())
                            {
                                if (wj != null)
                                {
                                    if (wj.Beginn < _wjBeginn)
                                    {
                                        // An account change that belongs to a fiscal year before
                                        // _wjBeginn is reported through
                                        // WhereChangesInPrevWjRecognized.
                                        _recognizedChangesInPrevWj = true;
                                    }
                                }
                            }
                            // The kind decides the record type: 1 for Sachkonten, 2 for debtors
                            // and 3 for creditors. Any other kind writes nothing.
                            switch (kto.KontoArt)
                            {
                                case KontoArt.kaSach:
                                    this.WriteSachKonto(outfile, kto);
                                    break;

                                case KontoArt.kaDebitor:
                                    this.WritePersKonto(outfile, "2", kto);
                                    break;

                                case KontoArt.kaKreditor:
                                    this.WritePersKonto(outfile, "3", kto);
                                    break;

                                default:
                                    break;
                            }
                            // Disposed here after writing, because WriteSachKonto and
                            // WritePersKonto do not dispose the account they receive.
                            kto.Dispose();
                        }
                        else if (actionJournalEntry.ActionType == ActionJournalCriteria.ActionType.atDelete)
                        {
                            // Delete records are written without checking the account GUID set or
                            // the uniqueness flag. They therefore still appear after a duplicate
                            // has stopped the account lines.
                            StringBuilder deleteKontenSatz = new StringBuilder();
                            switch (actionJournalEntry.ObjectType)
                            {
                                case ActionJournalCriteria.ObjectType.ojKonto:
                                    // The delete record type is the Satzart digit followed by
                                    // KtoDelete, e.g. 2KtoDelete for a debtor. An unknown object
                                    // type leaves the first field empty.
                                    deleteKontenSatz.Append("1KtoDelete;");
                                    break;
                                case ActionJournalCriteria.ObjectType.ojDebitor:
                                    deleteKontenSatz.Append("2KtoDelete;");
                                    break;
                                case ActionJournalCriteria.ObjectType.ojKreditor:
                                    deleteKontenSatz.Append("3KtoDelete;");
                                    break;
                                default:
                                    deleteKontenSatz.Append(";");
                                    break;
                            }
                            deleteKontenSatz.AppendLine(actionJournalEntry.ObjectGuid.ToString());
                            // Write is used because AppendLine already ended the line.
                            outfile.Write(deleteKontenSatz.ToString());
                            deleteKontenSatz.Clear();
                        }
                    }
                }
                else
                {
                    throw new NullReferenceException("Es konnte kein FibuActionJournalContainer geladen werden.");
                }
            }
        }

        /// <summary>
        /// Writes every account of each non-plan fiscal year that overlaps the range, in the order
        /// Sachkonten, debtors, creditors per year. An account that exists in several selected
        /// years gets one line per year, with that year's begin in the WJ column.
        /// </summary>
        private void WriteKontenFromProject(StreamWriter outfile, IFibuProject iFibuProject,
                                                DateTime correctedVonDate, DateTime correctedBisDate)
        {
            if ((outfile != null)
                && (iFibuProject != null))
            {
                var progress = new ProgressEventArgs("", "", "Export Konten...", 0, 1000);

                // Example with calendar years, correctedVonDate at the begin of year 2 and
                // correctedBisDate at the begin of year 4: years 2 and 4 match the first two
                // clauses, year 3 matches the third, and year 1 matches none.
                foreach (IWirtschaftsjahr wj in iFibuProject)
                {
                    // Plan years are excluded. The clauses accept any fiscal year that overlaps
                    // the corrected range, including one that lies wholly inside it.
                    if (wj.Typ != WirtschaftsjahrTyp.wtPlanjahr
                        && (wj.Beginn <= correctedVonDate && correctedVonDate <= wj.Ende     // von  ist <= als Wirtschaftsjahr und >= als Wirtschaftsjahr
                            || wj.Beginn <= correctedBisDate && correctedBisDate <= wj.Ende  // oder bis ist <= als Wirtschaftsjahr und >= als Wirtschaftsjahr
                            || correctedVonDate <= wj.Beginn && wj.Beginn <= correctedBisDate
                            || correctedVonDate <= wj.Ende && wj.Ende <= correctedBisDate)
                        )
                    {
                        using (IKonten kontens = wj.GetSachkonten())
                        {
                            if (kontens != null)
                            {
                                Int32 cnt = 0;
                                foreach (IKonto kto in kontens)
                                {
                                    cnt = cnt + 1;
                                    // Progress is raised once every 100 accounts of a kind, so a
                                    // kind with fewer than 100 accounts in a year does not move
                                    // it.
                                    if (cnt % 100 == 0)
                                    {
                                        ApplicationFactory.Application.OnRaiseProgress(this, progress);
                                        progress.Current++;
                                    }
                                    this.WriteSachKonto(outfile, kto);
                                    kto.Dispose();
                                }
                            }
                        }

                        using (IKonten kontens = wj.GetDebitorkonten())
                        {
                            if (kontens != null)
                            {
                                Int32 cnt = 0;
                                foreach (IKonto kto in kontens)
                                {
                                    cnt = cnt + 1;
                                    if (cnt % 100 == 0)
                                    {
                                        ApplicationFactory.Application.OnRaiseProgress(this, progress);
                                        progress.Current++;
                                    }
                                    this.WritePersKonto(outfile, "2", kto);
                                    kto.Dispose();
                                }
                            }
                        }

                        using (IKonten kontens = wj.GetKreditorkonten())
                        {
                            if (kontens != null)
                            {
                                Int32 cnt = 0;
                                foreach (IKonto kto in kontens)
                                {
                                    cnt = cnt + 1;
                                    if (cnt % 100 == 0)
                                    {
                                        ApplicationFactory.Application.OnRaiseProgress(this, progress);
                                        progress.Current++;
                                    }
                                    this.WritePersKonto(outfile, "3", kto);
                                    kto.Dispose();
                                }
                            }
                        }
                    }
                    // Every fiscal year is disposed after the check, whether it was selected or
                    // not.
                    wj.Dispose();
                }

                progress.MaxCount = 0; // to close progressbar
                ApplicationFactory.Application.OnRaiseProgress(this, progress);
            }
            else
            {
                throw new ArgumentNullException("outfile oder iFibuProject ist null!");
            }
        }

        /// <summary>
        /// Writes one Satzart 1 line for a Sachkonto and records its GUID. Example: 1;&lt;year
        /// begin as dd.MM.yyyy&gt;;1200;"Bank";"Bank account";&lt;GUID&gt;;1;0;&lt;area number&gt;.
        /// </summary>
        private void WriteSachKonto(StreamWriter outfile, IKonto kto)
        {
            ISachKonto sKonto = kto.GetSachKonto();

            IWirtschaftsjahr wj = kto.GetWJ();
            if (wj != null)
            {
                // Passing true lets the call create a GUID when the account has none yet.
                Guid kontoGuid = kto.GetCreateKontoGuid(true);
                // Sachkonten written here are added to the cache. WriteBuchung takes the KZ account
                // columns from this cache, which reads an account it does not hold from its fiscal
                // year; only an account missing there falls back to the defaults.
                this._kontoDataCache.AddKontoData(wj, kto);

                // The check runs before the line is built. A duplicate adds a message that names
                // the GUID, fiscal year and account number; the earlier occurrence is already in
                // the file.
                if (_hashSetKontoGuids.Contains(kontoGuid))
                {
                    _AllKontoGuidsWhereUnique = false;
                    _Messages.Append("Sachkonto kann wegen mehrdeutiger Konto-Guid {");
                    _Messages.Append(kontoGuid.ToString());
                    _Messages.Append("} nicht übertragen werden. ");
                    _Messages.Append("WJ: ");
                    _Messages.Append(wj.Beginn.ToString("d", _germanCultureInfo));
                    _Messages.Append(" Sachkonto: ");
                    _Messages.Append(kto.Nummer);
                    _Messages.Append("|");
                }
                else
                {
                    _hashSetKontoGuids.Add(kontoGuid);
                }

                // The account line is written only while every account GUID seen in this run has
                // been unique. A duplicate is caught before writing, so neither it nor any later
                // Sach- or Personenkonto reaches the file.
                if (_AllKontoGuidsWhereUnique)
                {
                    var outputLine = new StringBuilder();
                    outputLine.Append("1");
                    outputLine.Append(";");
                    outputLine.Append(wj.Beginn.ToString("d", _germanCultureInfo));
                    outputLine.Append(";");
                    outputLine.Append(kto.Nummer);
                    outputLine.Append(";");
                    outputLine.Append(PrepareStringForCSVOutput(kto.Kurzbezeichnung));
                    outputLine.Append(";");
                    outputLine.Append(PrepareStringForCSVOutput(kto.Langbezeichnung));
                    outputLine.Append(";");
                    outputLine.Append(kontoGuid.ToString());
                    outputLine.Append(";");
                    // The financial-account and tax-account flags are written as 1 or 0, and the
                    // balance area as its numeric enum value.
                    outputLine.Append(sKonto.IsFinanzkonto() ? 1 : 0);
                    outputLine.Append(";");
                    outputLine.Append(sKonto.IsSteuerkonto() ? 1 : 0);
                    outputLine.Append(";");
                    outputLine.Append((int)sKonto.GetBilanzBereichSimple());
                    outfile.WriteLine(outputLine.ToString());
                    outputLine.Clear();
                }

                if (sKonto != null)
                {
                    sKonto.Dispose();
                }
                wj.Dispose();
            }
            else
            {
                throw new NullReferenceException("WJ konnte nicht von Konto gelesen werden.");
            }
        }

        /// <summary>
        /// Writes one debtor or creditor line: the same first six columns as a Sachkonto line, then
        /// the contact columns from WriteKontoStammDatenPersKontoAdressDaten. Personenkonten are
        /// not added to the account cache.
        /// </summary>
        private void WritePersKonto(StreamWriter outfile, string satzart, IKonto kto)
        {
            var wj = kto.GetWJ();
            if (wj != null)
            {
                Guid kontoGuid = kto.GetCreateKontoGuid(true);

                // This uses the same GUID set and flag as WriteSachKonto, so a duplicate of either
                // kind stops the lines of both kinds.
                if (_hashSetKontoGuids.Contains(kontoGuid))
                {
                    _AllKontoGuidsWhereUnique = false;
                    _Messages.Append("Personenkonto kann wegen mehrdeutiger Konto-Guid {");
                    _Messages.Append(kontoGuid.ToString());
                    _Messages.Append("} nicht übertragen werden. ");
                    _Messages.Append("WJ: ");
                    _Messages.Append(wj.Beginn.ToString("d", _germanCultureInfo));
                    _Messages.Append(" Personenkonto: ");
                    _Messages.Append(kto.Nummer);
                    _Messages.Append("|");
                }
                else
                {
                    _hashSetKontoGuids.Add(kontoGuid);
                }

                if (_AllKontoGuidsWhereUnique)
                {
                    var outputLine = new StringBuilder();
                    // Callers pass 2 for debtors and 3 for creditors; the value is written
                    // unchanged as the record type.
                    outputLine.Append(satzart);
                    outputLine.Append(";");
                    // This date uses the current culture's short format, unlike the de-DE format
                    // used for Sachkonten.
                    outputLine.Append(wj.Beginn.ToShortDateString());
                    outputLine.Append(";");
                    outputLine.Append(kto.Nummer);
                    outputLine.Append(";");
                    outputLine.Append(PrepareStringForCSVOutput(kto.Kurzbezeichnung));
                    outputLine.Append(";");
                    outputLine.Append(PrepareStringForCSVOutput(kto.Langbezeichnung));
                    outputLine.Append(";");
                    // The GUID is fetched again with creation allowed, so it is the same value as
                    // kontoGuid checked above.
                    outputLine.Append(kto.GetCreateKontoGuid(true).ToString());
                    this.WriteKontoStammDatenPersKontoAdressDaten(kto, outputLine);

                    outfile.WriteLine(outputLine.ToString());
                    outputLine.Clear();
                }

                wj.Dispose();
            }
            else
            {
                throw new NullReferenceException("WJ konnte nicht von Konto gelesen werden.");
            }
        }

        /// <summary>
        /// Writes the postings file for the analysed range. A full export reads every posting of
        /// the requested months from the project. An incremental one reads the months after the
        /// last synced month from the project and takes the changes inside the synced months from
        /// the transfer journal.
        /// </summary>
        public void WriteBuchungen(string fileName)
        {
            if (!_didDataAnalysis)
            {
                Static.Trace.TraceInformation("Export Buchungen: Datenanalyse fehlt!");
                return;
            }

            using (IProject project = _mandant.GetProject(ProjektSachgebiet.psFibu, 0))
            {
                if (project != null)
                {
                    if (!project.IsAbstract)
                    {
                        var fibuProject = (IFibuProject)project;
                        using (IFibuActionJournalManager actionJournalManager = fibuProject.GetFibuActionJournalManager())
                        {
                            // Without the synchronisation lock no file is written and the Last
                            // properties stay unchanged.
                            if (actionJournalManager != null
                                && actionJournalManager.IsLockedForSynchronization(SynchronizationTopic.stFibu))
                            {
                                // Both bounds are first days of months.
                                // LastVon/LastBisBuchungsDate report these values, not the raw
                                // arguments.
                                var vonDateTmp = new DateTime(_vonDate.Year, _vonDate.Month, 1);
                                var bisDateTmp = new DateTime(_bisDate.Year, _bisDate.Month, 1);
                                try
                                {
                                    using (var outFile = new StreamWriter(fileName, false, UTF8WITHOUTBOM))
                                    {
                                        // The header lines are written first, so a run that writes
                                        // no postings still produces them.
                                        WriteBuchungenHeaderLines(outFile);

                                        // Same condition as in AnalyzeDataForCompleteCopy: an
                                        // inactive journal or a delete request means a full
                                        // export.
                                        if (actionJournalManager.IsActionJournalActive(SynchronizationTopic.stFibu,
                                                ActionJournalCriteria.ObjectType.ojTransfer)
                                            && !_needProjectDelete)
                                        {
                                            var sinceDate = DateTime.MinValue;
                                            var untilDate = DateTime.MinValue;
                                            var lastSyncDate = DateTime.MinValue;
                                            var lastSyncNanoSeconds = 0;
                                            // A non-zero status leaves only the header lines in
                                            // the file and LastSyncVarianteBuchungen unchanged,
                                            // while the run still counts as successful below.
                                            if (actionJournalManager.GetLastSyncStatus(SynchronizationTopic.stFibu,
                                                    ActionJournalCriteria.ObjectType.ojTransfer,
                                                    ref sinceDate, ref untilDate, ref lastSyncDate, ref lastSyncNanoSeconds) == 0)
                                            {
                                                // The stored sync range is rounded to month starts
                                                // so it can be compared with vonDateTmp and
                                                // bisDateTmp month by month.
                                                var synchSinceDateMonatBeginn = new DateTime(sinceDate.Year, sinceDate.Month, 1);
                                                var synchUntilDateMonatBeginn = new DateTime(untilDate.Year, untilDate.Month, 1);

                                                // These branches repeat the decision
                                                // AnalyzeDataForCompleteCopy made for
                                                // _needProjectDelete. Keep them in step, or the
                                                // Firma line's needDomainDelete flag will not match
                                                // the content of this file.
                                                if (synchSinceDateMonatBeginn != vonDateTmp)
                                                {
                                                    // The start month differs from the last sync, so
                                                    // every posting of the requested months is written.
                                                    this.WriteBuchungenFromProject(outFile, fibuProject, vonDateTmp, bisDateTmp);
                                                    LastSyncVarianteBuchungen = SynchronizationVariant.veAlle;
                                                }
                                                else if (synchUntilDateMonatBeginn < bisDateTmp)
                                                {
                                                    // The project is read from the month after the last
                                                    // synced month, and the journal supplies changes
                                                    // within the already synced range. Example: synced
                                                    // until March, requested until May: April and May
                                                    // come from the project.
                                                    var newVonDateOld = new DateTime(synchUntilDateMonatBeginn.Year, synchUntilDateMonatBeginn.Month, 1);
                                                    newVonDateOld = newVonDateOld.Date;
                                                    // AddMonths(1) moves to the first of the next month,
                                                    // also across a year end: December gives January of
                                                    // the next year.
                                                    var newVonDateTmp = newVonDateOld.AddMonths(1);
                                                    // The project range begins after the synced months,
                                                    // and the journal reader keeps only postings inside
                                                    // them, so the two reads cover separate months.
                                                    this.WriteBuchungenFromProject(outFile, fibuProject, newVonDateTmp, bisDateTmp);
                                                    this.WriteBuchungenFromActionJournal(outFile, actionJournalManager,
                                                                lastSyncDate, lastSyncNanoSeconds, synchSinceDateMonatBeginn, synchUntilDateMonatBeginn, fibuProject);
                                                    LastSyncVarianteBuchungen = SynchronizationVariant.veNeu;
                                                }
                                                else if (synchUntilDateMonatBeginn > bisDateTmp)
                                                {
                                                    // The last sync reached beyond the requested end, so
                                                    // the full requested range is written again.
                                                    this.WriteBuchungenFromProject(outFile, fibuProject, vonDateTmp, bisDateTmp);
                                                    LastSyncVarianteBuchungen = SynchronizationVariant.veAlle;
                                                }
                                                else
                                                {
                                                    // Example: synced until May and requested until May.
                                                    // Nothing is read from the project; only journal
                                                    // changes within the synced months are written.
                                                    this.WriteBuchungenFromActionJournal(outFile, actionJournalManager,
                                                                lastSyncDate, lastSyncNanoSeconds, synchSinceDateMonatBeginn, synchUntilDateMonatBeginn, fibuProject);
                                                    LastSyncVarianteBuchungen = SynchronizationVariant.veNeu;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            this.WriteBuchungenFromProject(outFile, fibuProject, vonDateTmp, bisDateTmp);
                                            LastSyncVarianteBuchungen = SynchronizationVariant.veAlle;
                                        }

                                        outFile.Close();
                                    }

                                    LastVonBuchungsDate = vonDateTmp;
                                    LastBisBuchungsDate = bisDateTmp;

                                    // Success and the date range are set only after the file is
                                    // complete. An exception leaves them at their previous values.
                                    LastSyncSuccessBuchungen = true;
                                }
                                catch (Exception e)
                                {
                                    // The message carries the innermost exception; the success
                                    // flag and range stay as they were.
                                    throw new Exception(string.Format("Fehler beim Schreiben der Buchungsexport-Datei: {0}", e.GetBaseException()));
                                }
                            }
                        }
                    }
                }
                else
                {
                    Static.Trace.TraceInformation("Kein Zugriff auf das Fibuprojekt fuer Mandant Nr: {0}.", _mandant.MandantNr);
                }
            }
        }

        /// <summary>
        /// Writes only payment-run postings of the given months, scanning every non-plan fiscal
        /// year that overlaps them. It ignores the analysis and the journal and does not touch the
        /// Last properties.
        /// </summary>
        public void WriteBuchungenForZBR(string buchungenFileName, DateTime fromDateForZBR, DateTime toDateForZBR)
        {
            using (IProject project = _mandant.GetProject(ProjektSachgebiet.psFibu, 0))
            {
                if (project != null)
                {
                    if (!project.IsAbstract)
                    {
                        var fibuProject = (IFibuProject)project;

                        // Both bounds become month starts, so a posting counts when its posting
                        // month lies between the two months, inclusive.
                        var fromDateDateTmp = new DateTime(fromDateForZBR.Year, fromDateForZBR.Month, 1);
                        var toDateDateTmp = new DateTime(toDateForZBR.Year, toDateForZBR.Month, 1);
                        try
                        {
                            using (var outFile = new StreamWriter(buchungenFileName, false, UTF8WITHOUTBOM))
                            {
                                WriteBuchungenHeaderLines(outFile);

                                // Progress counts only postings that come from a payment run, once
                                // every 100 of them.
                                var progress = new ProgressEventArgs("", "", "Export Buchungen...", 0, 1000);

                                foreach (IWirtschaftsjahr wj in fibuProject)
                                {
                                    if (wj.Typ == WirtschaftsjahrTyp.wtPlanjahr)
                                    {
                                        wj.Dispose();
                                        continue;
                                    }

                                    // Only postings from a payment run are exported for ZBR. The
                                    // fiscal-year and month filtering matches
                                    // WriteBuchungenFromProject.
                                    var fromDate = (fromDateDateTmp.Month == wj.Beginn.Month && fromDateDateTmp.Year == wj.Beginn.Year) ?
                                        wj.Beginn : fromDateDateTmp;
                                    var toDate = (toDateDateTmp.Month == wj.Ende.Month && toDateDateTmp.Year == wj.Ende.Year) ?
                                        wj.Ende : toDateDateTmp;

                                    if (wj.Beginn <= fromDate && fromDate <= wj.Ende    // von  ist <= als Wirtschaftsjahr und >= als Wirtschaftsjahr
                                        || wj.Beginn <= toDate && toDate <= wj.Ende     // oder bis ist <= als Wirtschaftsjahr und >= als Wirtschaftsjahr
                                        || fromDate <= wj.Beginn && wj.Beginn <= toDate
                                        || fromDate <= wj.Ende && wj.Ende <= toDate)
                                    {
                                        using (IBuchungen buchungen = wj.GetBuchungen())
                                        {
                                            if (buchungen != null)
                                            {
                                                Int32 cnt = 0;
                                                foreach (IBuchung buchung in buchungen)
                                                {
                                                    // Herkunft is checked first, so postings from other
                                                    // origins are neither counted for progress nor
                                                    // written.
                                                    if (buchung.Herkunft == Buchungsherkunft.bhZahllauf)
                                                    {
                                                        var monatBeginnBuchung = new DateTime(buchung.BuchungsJahr, buchung.BuchungsMonat, 1);
                                                        cnt = cnt + 1;
                                                        if (cnt % 100 == 0)
                                                        {
                                                            ApplicationFactory.Application.OnRaiseProgress(this, progress);
                                                            progress.Current++;
                                                        }
                                                        // Example: a range from the 20th of March to the 5th
                                                        // of May selects the postings of March, April and
                                                        // May.
                                                        if (fromDateDateTmp <= monatBeginnBuchung && monatBeginnBuchung <= toDateDateTmp)
                                                        {
                                                                WriteBuchung(outFile, buchung, wj);
                                                        }
                                                    }
                                                    // Every posting is disposed, whether it was written
                                                    // or not.
                                                    buchung.Dispose();
                                                }
                                            }
                                        }
                                    }
                                    wj.Dispose();
                                }

                                progress.MaxCount = 0; // to close progressbar
                                ApplicationFactory.Application.OnRaiseProgress(this, progress);

                                outFile.Close();
                            }
                        }
                        catch (Exception e)
                        {
                            throw new Exception(string.Format("Fehler beim Schreiben der Buchungsexport-Datei für ZBR: {0}", e.GetBaseException()));
                        }
                    }
                }
                else
                {
                    Static.Trace.TraceInformation("Kein Zugriff auf das Fibuprojekt fuer Mandant Nr: {0} bei ZBR.", _mandant.MandantNr);
                }
            }
        }

        /// <summary>
        /// Writes creditor-invoice postings of the months from the von and bis arguments, with the
        /// same year selection and month filter as the ZBR variant.
        /// </summary>
        public void WriteBuchungenForTwinfieldMigration(string fileName)
        {
            using (IProject project = _mandant.GetProject(ProjektSachgebiet.psFibu, 0))
            {
                if (project != null)
                {
                    if (!project.IsAbstract)
                    {
                        var fibuProject = (IFibuProject)project;

                        // With either argument at MinValue, that bound becomes the first month of
                        // year 1.
                        var fromDateDateTmp = new DateTime(this._vonDate.Year, this._vonDate.Month, 1);
                        var toDateDateTmp = new DateTime(this._bisDate.Year, this._bisDate.Month, 1);
                        try
                        {
                            using (var outFile = new StreamWriter(fileName, false, UTF8WITHOUTBOM))
                            {
                                WriteBuchungenHeaderLines(outFile);

                                var progress = new ProgressEventArgs("", "", "Export Buchungen...", 0, 1000);

                                foreach (IWirtschaftsjahr wj in fibuProject)
                                {
                                    if (wj.Typ == WirtschaftsjahrTyp.wtPlanjahr)
                                    {
                                        wj.Dispose();
                                        continue;
                                    }

                                    var fromDate = (fromDateDateTmp.Month == wj.Beginn.Month && fromDateDateTmp.Year == wj.Beginn.Year) ?
                                        wj.Beginn : fromDateDateTmp;
                                    var toDate = (toDateDateTmp.Month == wj.Ende.Month && toDateDateTmp.Year == wj.Ende.Year) ?
                                        wj.Ende : toDateDateTmp;

                                    if (wj.Beginn <= fromDate && fromDate <= wj.Ende    // von  ist <= als Wirtschaftsjahr und >= als Wirtschaftsjahr
                                        || wj.Beginn <= toDate && toDate <= wj.Ende     // oder bis ist <= als Wirtschaftsjahr und >= als Wirtschaftsjahr
                                        || fromDate <= wj.Beginn && wj.Beginn <= toDate
                                        || fromDate <= wj.Ende && wj.Ende <= toDate)
                                    {
                                        using (IBuchungen buchungen = wj.GetBuchungen())
                                        {
                                            if (buchungen != null)
                                            {
                                                Int32 cnt = 0;
                                                foreach (IBuchung buchung in buchungen)
                                                {
                                                    // Only creditor-invoice postings are exported for
                                                    // the migration.
                                                    if (buchung.Herkunft == Buchungsherkunft.bhKreditorenrechnung)
                                                    {
                                                        var monatBeginnBuchung = new DateTime(buchung.BuchungsJahr, buchung.BuchungsMonat, 1);
                                                        cnt = cnt + 1;
                                                        if (cnt % 100 == 0)
                                                        {
                                                            ApplicationFactory.Application.OnRaiseProgress(this, progress);
                                                            progress.Current++;
                                                        }
                                                        if (fromDateDateTmp <= monatBeginnBuchung && monatBeginnBuchung <= toDateDateTmp)
                                                        {
                                                                WriteBuchung(outFile, buchung, wj);
                                                        }
                                                    }
                                                    buchung.Dispose();
                                                }
                                            }
                                        }
                                    }
                                    wj.Dispose();
                                }

                                progress.MaxCount = 0; // to close progressbar
                                ApplicationFactory.Application.OnRaiseProgress(this, progress);

                                outFile.Close();
                            }
                        }
                        catch (Exception e)
                        {
                            throw new Exception(string.Format("Fehler beim Schreiben der Buchungsexport-Datei: {0} bei Twinfield-Migration.", e.GetBaseException()));
                        }
                    }
                }
                else
                {
                    Static.Trace.TraceInformation("Kein Zugriff auf das Fibuprojekt fuer Mandant Nr: {0} bei Twinfield-Migration.", _mandant.MandantNr);
                }
            }
        }

        /// <summary>
        /// B is the posting head, BF a free field, BL a document link and BDelete a removed
        /// posting. KZ is one posting detail with the data of both accounts, and KO is one cost
        /// split of the detail before it.
        /// </summary>
        private static void WriteBuchungenHeaderLines(StreamWriter outfile)
        {
            outfile.WriteLine("Satzart B;Nr;BuDat;BuKreis;BelegDatum;IsAB;IsStorno;IsAufhebungSLAuto;IsOhneWU;BuSL;Herkunft;Herkunftstext;BuchArt;AnlageDurch;AnlageAmTag;AnlageAmUhrzeit;ÄnderungDurch;ÄnderungAmTag;ÄnderungAmUhrzeit;FreiesFeldKat;BuchungsGuid;ReceiptId");
            outfile.WriteLine("Satzart BF;FeldNr;FeldInhalt");
            outfile.WriteLine("Satzart BL;BelegLink");
            outfile.WriteLine("Satzart BDelete;BuchungsGuid");
            // The KZ record has 25 columns; the six Konto and six GKonto columns come from the
            // account cache.
            outfile.WriteLine("Satzart KZ;KontoNr;GegenKontoNr;UnterKontoNr;BelegNr1;BelegNr2;Betrag;SteuerschluesselNr;Buchungstext;BuchungsDetailId;UStId;AbweichenderSortierschluessel;IsBruttoKZ;IsKostRelevant;KontoId;KontoTyp;KontoLangbezeichnung;KontoIsFinanzkonto;KontoIsSteuerkonto;KontoBilanzbereich;GKontoId;GKontoTyp;GKontoLangbezeichnung;GKontoIsFinanzkonto;GKontoIsSteuerkonto;GKontoBilanzbereich");
            outfile.WriteLine("Satzart KO;Kreis;Kostenstelle;Betrag;Menge");
        }

        /// <summary>
        /// Writes every posting whose posting month lies between vonDate and bisDate, both month
        /// starts, scanning the non-plan fiscal years that overlap the range. Unlike the account
        /// reader, it returns silently when the writer or the project is null.
        /// </summary>
        private void WriteBuchungenFromProject(StreamWriter outfile, IFibuProject project, DateTime vonDate, DateTime bisDate)
        {
            if ((outfile != null)
                && (project != null))
            {
                var progress = new ProgressEventArgs("", "", "Export Buchungen...", 0, 1000);
                foreach (IWirtschaftsjahr wj in project)
                {
                    // Plan years are disposed before continue, because the disposal at the end of
                    // the loop body is skipped.
                    if (wj.Typ == WirtschaftsjahrTyp.wtPlanjahr)
                    {
                        wj.Dispose();
                        continue;
                    }

                    // When the bound falls in the first or last month of this fiscal year, the
                    // exact year begin or end is used instead, so years that do not start on the
                    // 1st still pass the overlap test below.
                    var fromDate = (vonDate.Month == wj.Beginn.Month && vonDate.Year == wj.Beginn.Year) ?
                                    wj.Beginn : vonDate;
                    // Example: a fiscal year from 15 April to 14 April of the next year, and a
                    // one-month range at 1 April. Without the adjustment 1 April lies before that
                    // year and all four clauses fail. With it fromDate is 15 April and the first
                    // clause holds. The year ending in that April also matches, and the month
                    // filter keeps the April postings of both years.
                    var toDate = (bisDate.Month == wj.Ende.Month && bisDate.Year == wj.Ende.Year) ?
                                    wj.Ende : bisDate;

                    // The four clauses together accept every fiscal year that overlaps [fromDate,
                    // toDate]. The per-posting month filter below then does the exact selection.
                    if (wj.Beginn <= fromDate && fromDate <= wj.Ende    // von  ist <= als Wirtschaftsjahr und >= als Wirtschaftsjahr
                        || wj.Beginn <= toDate && toDate <= wj.Ende     // oder bis ist <= als Wirtschaftsjahr und >= als Wirtschaftsjahr
                        || fromDate <= wj.Beginn && wj.Beginn <= toDate
                        || fromDate <= wj.Ende && wj.Ende <= toDate
                        )
                    {
                        using (IBuchungen buchungen = wj.GetBuchungen())
                        {
                            if (buchungen != null)
                            {
                                Int32 cnt = 0;
                                foreach (IBuchung buchung in buchungen)
                                {
                                    var monatBeginnBuchung = new DateTime(buchung.BuchungsJahr, buchung.BuchungsMonat, 1);
                                    cnt = cnt + 1;
                                    // Progress is raised every 100 postings scanned, including
                                    // postings outside the month range.
                                    if (cnt % 100 == 0)
                                    {
                                        ApplicationFactory.Application.OnRaiseProgress(this, progress);
                                        progress.Current++;
                                    }

                                    // Postings are selected by posting month (year and month),
                                    // inclusive at both ends. vonDate and bisDate are month
                                    // starts.
                                    if (vonDate <= monatBeginnBuchung && monatBeginnBuchung <= bisDate)
                                    {
                                        this.WriteBuchung(outfile, buchung, wj);
                                    }
                                    buchung.Dispose();
                                }
                            }
                        }
                    }
                    wj.Dispose();
                }

                progress.MaxCount = 0; // to close progressbar
                ApplicationFactory.Application.OnRaiseProgress(this, progress);
            }
        }

        /// <summary>
        /// Writes posting changes from the transfer journal that were stamped before the lock.
        /// Added or changed postings are kept only when their posting month lies between vonDate
        /// and bisDate, the synced months; a delete record is written for every delete entry.
        /// Nothing is written when the writer or manager is null, the journal is not locked, or no
        /// container is returned.
        /// </summary>
        private void WriteBuchungenFromActionJournal(StreamWriter outfile, IFibuActionJournalManager actionJournalManager,
                                                DateTime timeStamp, int timeStampNanoSeconds,
                                                DateTime vonDate, DateTime bisDate, IFibuProject project)
        {
            if ((outfile != null)
                && (actionJournalManager != null)
                && actionJournalManager.IsLockedForSynchronization(SynchronizationTopic.stFibu))
            {
                var actionJournalCriteria = new ActionJournalCriteria();
                // This is the same object type whose sync status decides the branch in
                // WriteBuchungen.
                actionJournalCriteria.ObjektTypeCriteria = ActionJournalCriteria.ObjectType.ojTransfer;
                actionJournalCriteria.TimeStampFilterModeCriteria = ActionJournalCriteria.TimeStampFilterMode.TimeStampBeforeFilterLock;
                actionJournalCriteria.TimeStamp = timeStamp;
                actionJournalCriteria.TimeStampNanoSeconds = timeStampNanoSeconds;

                // The container is disposed at the end of the block; a null container writes
                // nothing.
                using (var container = actionJournalManager.GetContainer(actionJournalCriteria))
                {
                    if (container != null)
                    {
                        var progress = new ProgressEventArgs("", "", "Export Buchungen...", 0, 1000);
                        foreach (IFibuActionJournalEntry item in container)
                        {
                            ApplicationFactory.Application.OnRaiseProgress(this, progress);
                            progress.Current++;
                            if (item.ActionType == ActionJournalCriteria.ActionType.atAdd
                                || item.ActionType == ActionJournalCriteria.ActionType.atChange)
                            {
                                IBuchung buchung = null;
                                // A posting that cannot be loaded is skipped; only loaded postings
                                // are disposed below.
                                if (item.TryGetBuchung(ref buchung))
                                {
                                    var monatBeginnBuchung = new DateTime(buchung.BuchungsJahr, buchung.BuchungsMonat, 1);

                                    if (vonDate <= monatBeginnBuchung && monatBeginnBuchung <= bisDate)
                                    {
                                        // The fiscal year is looked up by the month start, and it
                                        // is needed for the account cache lookups in WriteBuchung.
                                        var wj = project.GetWJ(monatBeginnBuchung);
                                        this.WriteBuchung(outfile, buchung, wj);
                                        if (wj != null)
                                        {
                                            wj.Dispose();
                                        }
                                        // A change in a month before the current fiscal year's
                                        // begin sets a flag, read through
                                        // WhereChangesInPrevWjRecognized.
                                        if (monatBeginnBuchung < this._wjBeginn)
                                        {
                                            this._recognizedChangesInPrevWj = true;
                                        }
                                    }
                                    buchung.Dispose();
                                }
                            }
                            else if (item.ActionType == ActionJournalCriteria.ActionType.atDelete)
                            {
                                // Delete records are not filtered by month and are written even
                                // after a duplicate GUID has stopped the posting lines. Example:
                                // BDelete;<GUID>.
                                StringBuilder deleteBuchungsSatz = new StringBuilder();
                                deleteBuchungsSatz.Append("BDelete;");
                                deleteBuchungsSatz.AppendLine(item.ObjectGuid.ToString());
                                outfile.Write(deleteBuchungsSatz.ToString());
                                deleteBuchungsSatz.Clear();
                            }
                            // Every journal entry is disposed, whatever its action type.
                            item.Dispose();
                        }
                        progress.MaxCount = 0; // to close progressbar
                        ApplicationFactory.Application.OnRaiseProgress(this, progress);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the B line of one posting and all its BF, BL, KZ and KO lines in one buffer. The
        /// buffer is written only after the GUID checks, so a posting is written completely or not
        /// at all. The fiscal year is used only for the account cache lookups.
        /// </summary>
        private void WriteBuchung(StreamWriter outfile, IBuchung buchung, IWirtschaftsjahr wj)
        {
            // Passing true creates the GUID if the posting has none yet. The same holds for the
            // detail ids below.
            var buchungsGuid = buchung.GetCreateBuchungsGuid(true);
            var receiptId = buchung.GetReceiptId();

            var outputLine = new StringBuilder();
            outputLine.Append("B");
            outputLine.Append(";");
            outputLine.Append(buchung.BuchungsNr);
            outputLine.Append(";");
            // BuDat is always the first of the posting month, written as 1.<month>.<year> without
            // zero padding, because a posting only stores year and month.
            outputLine.Append("1.");
            // Example: posting month 3 of year N gives BuDat 1.3.N.
            outputLine.Append(buchung.BuchungsMonat.ToString());
            outputLine.Append(".");
            outputLine.Append(buchung.BuchungsJahr.ToString());
            outputLine.Append(";");
            // The Buchungskreis number, booking key, origin and posting type follow as plain
            // numbers; origin and type are numeric enum values.
            outputLine.Append(buchung.BuchungskreisNr);
            outputLine.Append(";");
            outputLine.Append(buchung.BelegDatum.ToString("d", _germanCultureInfo));
            outputLine.Append(";");
            outputLine.Append(buchung.IsABBuchung ? "1" : "0");
            outputLine.Append(";");
            outputLine.Append(buchung.IsStornoBuchung ? "1" : "0");
            outputLine.Append(";");
            outputLine.Append(buchung.IsAufhebungSteuerschluesselAutomatik ? "1" : "0");
            outputLine.Append(";");
            outputLine.Append(buchung.IsBuchungOhneWarenumsatz ? "1" : "0");
            outputLine.Append(";");
            outputLine.Append(buchung.BuchungsschluesselNr);
            outputLine.Append(";");
            outputLine.Append((int)buchung.Herkunft);
            outputLine.Append(";");
            outputLine.Append(PrepareStringForCSVOutput(buchung.Herkunftstext));
            outputLine.Append(";");
            outputLine.Append((int)buchung.Art);
            outputLine.Append(";");
            outputLine.Append(PrepareStringForCSVOutput(buchung.AnlageBenutzer));
            outputLine.Append(";");
            // Creation date and time go into two columns: the date as dd.MM.yyyy and the time in
            // the de-DE long time format HH:mm:ss. A missing creation date leaves both columns
            // empty.
            outputLine.Append((buchung.AnlageDatum == null ? "" : buchung.AnlageDatum.Value.ToString("d", _germanCultureInfo)));
            outputLine.Append(";");
            outputLine.Append((buchung.AnlageDatum == null ? "" : buchung.AnlageDatum.Value.ToString("T", _germanCultureInfo)));
            outputLine.Append(";");
            outputLine.Append(PrepareStringForCSVOutput(buchung.LetzteAenderungBenutzer));
            outputLine.Append(";");
            outputLine.Append((buchung.LetzteAenderungDatum == null ? "" : buchung.LetzteAenderungDatum.Value.ToString("d", _germanCultureInfo)));
            outputLine.Append(";");
            outputLine.Append((buchung.LetzteAenderungDatum == null ? "" : buchung.LetzteAenderungDatum.Value.ToString("T", _germanCultureInfo)));
            outputLine.Append(";");
            // The free-field category is quoted like the other text fields; the field values
            // follow as BF lines.
            outputLine.Append(PrepareStringForCSVOutput(buchung.GetFreiesFeldKategorie()));
            outputLine.Append(";");
            outputLine.Append(buchungsGuid.ToString());
            outputLine.Append(";");
            // This ends the B line. Its BF, BL, KZ and KO lines follow in that order and belong to
            // it until the next B line.
            outputLine.AppendLine(receiptId.ToString());

            // Free fields 1 to 20 are checked, and only non-empty ones produce a line. Example:
            // text in field 3 gives BF;3;"text".
            for (int i = 1; i <= 20; i++)
            {
                string feldInhalt = buchung.GetFreiesFeld(i);
                if (!string.IsNullOrEmpty(feldInhalt))
                {
                    outputLine.AppendLine(string.Format("BF;{0};{1}", i, PrepareStringForCSVOutput(feldInhalt)));
                }
            }
            // The links are counted first and then read by index.
            int anzahlBeleglinksInBuchung = buchung.Beleglinks.Count();
            if (anzahlBeleglinksInBuchung > 0)
            {
                for (int belegLinkIndex = 0; belegLinkIndex < anzahlBeleglinksInBuchung; belegLinkIndex++)
                {
                    outputLine.Append("BL" + SEPARATOR);
                    var tmpBelegLink = buchung.Beleglinks.ElementAt(belegLinkIndex);
                    // Backslashes are doubled, and the link is written unquoted as the rest of the
                    // line.
                    tmpBelegLink = tmpBelegLink.Replace("\\", "\\\\");
                    // Example: the link a\b is written as BL;a\\b.
                    outputLine.AppendLine(tmpBelegLink);
                }
            }
            string belegNr1 = string.Empty;
            decimal betrag = 0m;
            // Enumerating the posting yields its details. Each detail produces one KZ line
            // followed by its KO lines.
            foreach (IBuchungsDetail bd in buchung)
            {
                // Passing true creates the detail id when it is missing. The id is written as
                // BuchungsDetailId and checked for duplicates below.
                var buchungsDetailId = bd.GetCreateBuchungsDetailId(true);
                // The first detail with a non-empty BelegNr1 supplies the document number and
                // amount used in the duplicate message below. If all are empty, the values of the
                // last detail remain.
                if (belegNr1.Length == 0)
                {
                	belegNr1 = bd.BelegNr1;
                	betrag = bd.Betrag;
                }
                
                outputLine.Append("KZ" + SEPARATOR);
                outputLine.Append(bd.KontoNr);
                outputLine.Append(SEPARATOR);
                outputLine.Append(bd.GegenKontoNr);
                outputLine.Append(SEPARATOR);
                outputLine.Append(bd.UnterKontoNr);
                outputLine.Append(SEPARATOR);
                outputLine.Append(PrepareStringForCSVOutput(bd.BelegNr1));
                outputLine.Append(SEPARATOR);
                outputLine.Append(PrepareStringForCSVOutput(bd.BelegNr2));
                outputLine.Append(SEPARATOR);
                // Amounts use the de-DE culture: -1234.5 is written as -1234,5.
                outputLine.Append(bd.Betrag.ToString(_germanCultureInfo));
                outputLine.Append(SEPARATOR);
                outputLine.Append(bd.SteuerschluesselNr);
                outputLine.Append(SEPARATOR);
                // The posting text is percent-encoded, so semicolons, quotes and line breaks in it
                // cannot split the record.
                outputLine.Append(Uri.EscapeDataString(bd.Buchungstext));
                // Example: the text Rent; May becomes Rent%3B%20May.
                outputLine.Append(SEPARATOR);
                outputLine.Append(buchungsDetailId);
                outputLine.Append(SEPARATOR);
                outputLine.Append(bd.UStId);
                outputLine.Append(SEPARATOR);
                outputLine.Append(bd.AbweichenderSortierschluessel);
                outputLine.Append(SEPARATOR);
                outputLine.Append(bd.IsBrutto() ? "1" : "0");
                outputLine.Append(SEPARATOR);
                outputLine.Append(bd.IsKostRelevant() ? "1" : "0");
                outputLine.Append(";");
                var kontoId = Guid.Empty;
                var kontoArt = 1;
                var kontoLangbezeichnung = string.Empty;
                var kontoIsFinanzkonto = false;
                var kontoIsSteuerkonto = false;
                var kontoBilanzBereich = KontoBilanzBereichV2.kbNone;
                // Looked up by this posting's fiscal year and the detail's account number.
                var kontoData = this._kontoDataCache.GetKontoData(wj, bd.KontoNr);
                if (kontoData != null)
                {
                    kontoId = kontoData.KontoId;
                    // The account type column is the KontoArt value plus one. When the account is
                    // not in the cache, the columns stay at an empty GUID, type 1, empty text, 0,
                    // 0 and kbNone.
                    kontoArt = (int)kontoData.KontoArt + 1;
                    kontoLangbezeichnung = kontoData.Langbezeichnung;
                    kontoIsFinanzkonto = kontoData.IsFinanzkonto;
                    kontoIsSteuerkonto = kontoData.IsSteuerkonto;
                    kontoBilanzBereich = kontoData.BilanzBereich;
                } else
                {
                    Static.Trace.TraceInformation(string.Format("ExportToolExport.WriteBuchung(): Error getting kontoData for konto {0}.", bd.KontoNr));
                }
                outputLine.AppendFormat("{0}{1}", kontoId, SEPARATOR);
                outputLine.AppendFormat("{0}{1}", kontoArt, SEPARATOR);
                outputLine.AppendFormat("{0}{1}", PrepareStringForCSVOutput(kontoLangbezeichnung), SEPARATOR);
                outputLine.AppendFormat("{0}{1}", (kontoIsFinanzkonto ? "1" : "0"), SEPARATOR);
                outputLine.AppendFormat("{0}{1}", (kontoIsSteuerkonto ? "1" : "0"), SEPARATOR);
                // The Konto block ends without a separator; the separator written before the
                // GKonto block joins the two.
                outputLine.AppendFormat("{0}", (int)kontoBilanzBereich);

                kontoId = Guid.Empty;
                kontoArt = 1;
                kontoLangbezeichnung = string.Empty;
                kontoIsFinanzkonto = false;
                kontoIsSteuerkonto = false;
                kontoBilanzBereich = KontoBilanzBereichV2.kbNone;
                // The defaults are restored first, so values from the first lookup cannot leak
                // into the GKonto columns when the counter account is missing.
                kontoData = this._kontoDataCache.GetKontoData(wj, bd.GegenKontoNr);
                if (kontoData != null)
                {
                    kontoId = kontoData.KontoId;
                    kontoArt = (int)kontoData.KontoArt + 1;
                    kontoLangbezeichnung = kontoData.Langbezeichnung;
                    kontoIsFinanzkonto = kontoData.IsFinanzkonto;
                    kontoIsSteuerkonto = kontoData.IsSteuerkonto;
                    kontoBilanzBereich = kontoData.BilanzBereich;
                }
                else
                {
                    Static.Trace.TraceInformation(string.Format("ExportToolExport.WriteBuchung(): Error getting kontoData for gegenkonto {0}.", bd.GegenKontoNr));
                }
                outputLine.Append(SEPARATOR);
                outputLine.AppendFormat("{0}{1}", kontoId, SEPARATOR);
                outputLine.AppendFormat("{0}{1}", kontoArt, SEPARATOR);
                outputLine.AppendFormat("{0}{1}", PrepareStringForCSVOutput(kontoLangbezeichnung), SEPARATOR);
                outputLine.AppendFormat("{0}{1}", (kontoIsFinanzkonto ? "1" : "0"), SEPARATOR);
                outputLine.AppendFormat("{0}{1}", (kontoIsSteuerkonto ? "1" : "0"), SEPARATOR);
                outputLine.AppendFormat("{0}", (int)kontoBilanzBereich);
                // Ends the KZ line; the KO lines of this detail follow.
                outputLine.AppendLine();

                // Prüfung auf TK-Log-GUIDs
                if (_hashSetKZGuids.Contains(buchungsDetailId))
                {
                    // Detail GUIDs are checked after the KZ line is built. The message names the
                    // posting month and year, the document date, the detail's document number and
                    // its amount.
                    _AllKZGuidsWhereUnique = false;
                    _Messages.Append("Buchung kann wegen mehrdeutiger KZ-Guid {");
                    _Messages.Append(buchungsDetailId.ToString());
                    _Messages.Append("} nicht übertragen werden. ");
                    _Messages.Append("Buchungsdatum: ");
                    _Messages.Append(buchung.BuchungsMonat.ToString());
                    _Messages.Append(".");
                    _Messages.Append(buchung.BuchungsJahr.ToString());

                    _Messages.Append(" Belegdatum: ");
                    _Messages.Append(buchung.BelegDatum.ToString("d", _germanCultureInfo));

                    _Messages.Append(" Belegnr.: ");
                    _Messages.Append(bd.BelegNr1);

                    _Messages.Append(" Betrag: ");
                    _Messages.Append(bd.Betrag.ToString(_germanCultureInfo));
                    _Messages.Append("|");
                }
                else
                {
                    _hashSetKZGuids.Add(buchungsDetailId);
                }

                // Both cost types from krTK1 to krTK2 inclusive are exported, and the numeric type
                // is written as the Kreis column.
                for (int type = (int)KostRelevanzTyp.krTK1; type <= (int)KostRelevanzTyp.krTK2; type++)
                {
                    // The cost splits of each type are read per detail, and each split becomes one
                    // KO line.
                    List<IKostAufteilung> aufteilungen = bd.GetKostaufteilungen(type);
                    foreach (IKostAufteilung ka in aufteilungen)
                    {
                        outputLine.Append("KO" + SEPARATOR);
                        // Example: a krTK1 split on cost centre 100 with amount 50.25 and quantity
                        // 2 gives KO;<numeric krTK1>;100;50,25;2.
                        outputLine.Append(type);
                        outputLine.Append(SEPARATOR);
                        outputLine.Append(ka.Kostenstelle);
                        outputLine.Append(SEPARATOR);
                        outputLine.Append(ka.Betrag.ToString(_germanCultureInfo));
                        outputLine.Append(SEPARATOR);
                        outputLine.Append(ka.Menge.ToString(_germanCultureInfo));
                        outputLine.AppendLine();

                        ka.Dispose();
                    }
                }
                // The detail is disposed once its KZ and KO lines are in the buffer.
                bd.Dispose();
            }

            // Prüfung auf TK-Log-GUIDs
            if (_hashSetBuchungsGuids.Contains(buchungsGuid))
            {
                // The posting GUID is checked after all details. The message uses the document
                // number and amount picked up in the detail loop.
                _AllBuchungsGuidsWhereUnique = false;
                _Messages.Append("Buchung kann wegen mehrdeutiger BuchungsGuid {");
                _Messages.Append(buchungsGuid.ToString());
                _Messages.Append("} nicht übertragen werden. ");
                _Messages.Append("Buchungsdatum: ");
                _Messages.Append(buchung.BuchungsMonat.ToString());
                _Messages.Append(".");
                _Messages.Append(buchung.BuchungsJahr.ToString());

                _Messages.Append(" Belegdatum: ");
                _Messages.Append(buchung.BelegDatum.ToString("d", _germanCultureInfo));

                _Messages.Append(" Belegnr.: ");
                _Messages.Append(belegNr1);

                _Messages.Append(" Betrag: ");
                _Messages.Append(betrag.ToString(_germanCultureInfo));
                _Messages.Append("|");
            }
            else
            {
                _hashSetBuchungsGuids.Add(buchungsGuid);
            }

            // The posting is written only while no duplicate posting GUID and no duplicate detail
            // GUID has been seen in this run. The flags are never reset, so after the first
            // duplicate this posting and every later one are left out of the file.
            if (_AllBuchungsGuidsWhereUnique
                && _AllKZGuidsWhereUnique)
            {
                // Write is used, not WriteLine, because every line in the buffer already ends with
                // AppendLine.
                outfile.Write(outputLine.ToString());
            }
            // The buffer is cleared whether or not it was written.
            outputLine.Clear();
        }

        /// <summary>
        /// Writes the group totals of every chart of accounts used by any fiscal year: one
        /// comma-separated line per total, with no header. Charts already written by this instance
        /// are skipped. With append false, the first new chart overwrites the file and later charts
        /// are appended.
        /// </summary>
        public void WriteGruppensummen(string fileName, bool append)
        {
            if (_mandant != null)
            {
                using (IFibuProject prj = (IFibuProject)_mandant.GetProject(ProjektSachgebiet.psFibu, 0))
                {
                    if (!prj.IsAbstract)
                    {
                        foreach (IWirtschaftsjahr wj in prj)
                        {
                            using (IKontenrahmen kr = wj.GetKontenrahmen())
                            {
                                // Each chart of accounts is exported once per instance, even when
                                // several fiscal years share it or the method is called again.
                                if (kr != null && !_hashSetKR.Contains(kr.Nummer))
                                {
                                    // Example: a first call with append false and two charts. The
                                    // first chart opens the file to overwrite, since the set count
                                    // is 1; the second appends, since the count is 2. A second
                                    // call finds both charts in the set and leaves the file
                                    // untouched.
                                    _hashSetKR.Add(kr.Nummer);
                                    int cnt = 0;
                                    // The file is opened once for each new chart of accounts; every chart after
                                    // the first is appended.
                                    using (StreamWriter outFile = new StreamWriter(fileName, append || _hashSetKR.Count > 1, UTF8WITHOUTBOM))
                                    {
                                        foreach (Gruppensumme grsu in kr.GetGruppensummen())
                                        {
                                            StringBuilder exportLine = new StringBuilder();
                                            // Group totals use commas as separators, and each line
                                            // ends with a trailing comma.
                                            exportLine.Append(kr.Nummer).Append(GRUSU_SEPARATOR);
                                            exportLine.Append(grsu.NachKonto).Append(GRUSU_SEPARATOR);
                                            exportLine.Append("\"").Append(grsu.Bezeichnung).Append("\"").Append(GRUSU_SEPARATOR);
                                            exportLine.Append(grsu.VonKonto).Append(GRUSU_SEPARATOR);
                                            exportLine.Append(grsu.BisKonto).Append(GRUSU_SEPARATOR);

                                            outFile.WriteLine(exportLine.ToString());

                                            ++cnt;
                                        }
                                        outFile.Flush();
                                        outFile.Close();
                                    }
                                    Static.TraceMessage("{0} Gruppensummen für Kontenrahmen {1} geschrieben.", cnt, kr.Nummer);
                                }
                            }
                            // Plan years are not skipped here; the chart of every fiscal year is
                            // considered, and each year is disposed.
                            wj.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the open items whose Ausgeziffert flag is false: a header record 0, then one
        /// record 1 per item. Each record holds the detail id, ten dunning dates, the dunning level
        /// and status, the remaining amount, the due date, posting data and account columns.
        /// </summary>
        public void WriteOPDatenOffen(string fileName)
        {
            if (_mandant != null)
            {
                using (IFibuProject fibuProject = (IFibuProject)_mandant.GetProject(ProjektSachgebiet.psFibu, 0))
                {
                    if (!fibuProject.IsAbstract)
                    {
                        // The open-item collection is disposed at the end of the block, after the
                        // file has been closed.
                        using (var ops = fibuProject.GetOPs())
                        {
                            var progress = new ProgressEventArgs("", "", "Export OPs...", 0, 1000);
                            // The filter limits the enumeration to items whose Ausgeziffert flag
                            // is false.
                            ops.SetFilter(new OPFilter() { Ausgeziffert = false });
                            using (StreamWriter outFile = new StreamWriter(fileName, false, UTF8WITHOUTBOM))
                            {
                                StringBuilder exportLine = new StringBuilder();
                                // The header is record type 0 and lists 29 columns after it; a
                                // full data record has the same count.
                                exportLine.Append("0;kontierZeileId;datumMahnung1;datumMahnung2;datumMahnung3;datumMahnung4;datumMahnung5;datumMahnung6;datumMahnung7;");
                                exportLine.Append("datumMahnung8;datumMahnung9;datumMahnung10;mahnstufe;isFreigabeMahnung;zahlstatus;restBetrag;errechneteFaelligkeit;");
                                exportLine.Append("buchungsDatumYear;buchungsDatumMonth;kontoNr;gegenkontoNr;belegDatum;belegNr1;belegNr2;buchungsBetrag;buchungsText;");
                                exportLine.Append("kontoId;kontoTyp;kontoLangbezeichnung;gegenkontoId");
                                outFile.WriteLine(exportLine.ToString());

                                Int32 cnt = 0;
                                // Progress is raised once every 100 items.
                                foreach (IOP op in ops)
                                {
                                    cnt = cnt + 1;
                                    if (cnt % 100 == 0)
                                    {
                                        ApplicationFactory.Application.OnRaiseProgress(this, progress);
                                        progress.Current++;
                                    }

                                    exportLine.Clear();
                                    exportLine.AppendFormat("{0}{1}", "1", SEPARATOR);
                                    // An item without a posting detail gets a line with only the
                                    // record type and its separator.
                                    IBuchungsDetail bd = op.GetBuchungsDetail();
                                    if (bd != null)
                                    {
                                        // This is the same call WriteBuchung uses for
                                        // BuchungsDetailId, so the open item and its KZ line carry
                                        // the same detail id.
                                        exportLine.AppendFormat("{0}{1}", bd.GetCreateBuchungsDetailId(true), SEPARATOR);
                                        // Ten dunning date columns are written. A date of MinValue
                                        // gives an empty field.
                                        for (int i = 1; i <= 10; i++)
                                        {
                                            // Dunning dates use the current culture's short date
                                            // format, unlike the de-DE dates of the postings file.
                                            var lastMahnungDate = op.GetDatumLetzteMahnung(i);
                                            exportLine.AppendFormat("{0}{1}",
                                                (lastMahnungDate != DateTime.MinValue ? lastMahnungDate.ToShortDateString() : ""),
                                                SEPARATOR);
                                        }
                                        exportLine.AppendFormat("{0}{1}", op.Mahnstufe, SEPARATOR);
                                        // The value is 2 when dunning is blocked at the moment of
                                        // export, otherwise 0.
                                        exportLine.AppendFormat("{0}{1}", (op.IsMahnungGesperrt(DateTime.Now) ? "2" : "0"), SEPARATOR);
                                        // The payment status is written as its numeric enum value.
                                        exportLine.AppendFormat("{0}{1}", (int)op.Zahlstatus, SEPARATOR);
                                        // Amounts in the open-item file use en-US formatting, with
                                        // a point as the decimal mark, unlike the de-DE amounts in
                                        // the postings file.
                                        exportLine.AppendFormat("{0}{1}", op.GetRestbetragProBelegNr1().ToString(CultureInfo.GetCultureInfo("en-US")), SEPARATOR);
                                        // The due date is the last field of this block and has no
                                        // separator after it; the next block starts with one.
                                        exportLine.AppendFormat("{0}", op.GetErrechneteFaelligkeit().ToShortDateString());

                                        // The posting supplies only the document date. Year, month
                                        // and account number come from the open item, and the
                                        // remaining columns from the detail.
                                        IBuchung buchung = op.GetBuchung();
                                        if (buchung != null)
                                        {
                                            exportLine.Append(SEPARATOR);
                                            exportLine.AppendFormat("{0}{1}", op.BuchungsdatumJahr, SEPARATOR);
                                            exportLine.AppendFormat("{0}{1}", op.BuchungsdatumMonat, SEPARATOR);
                                            exportLine.AppendFormat("{0}{1}", op.KontoNr, SEPARATOR);
                                            exportLine.AppendFormat("{0}{1}", bd.GegenKontoNr, SEPARATOR);
                                            exportLine.AppendFormat("{0}{1}", buchung.BelegDatum.ToShortDateString(), SEPARATOR);
                                            exportLine.AppendFormat("{0}{1}", PrepareStringForCSVOutput(bd.BelegNr1), SEPARATOR);
                                            exportLine.AppendFormat("{0}{1}", PrepareStringForCSVOutput(bd.BelegNr2), SEPARATOR);
                                            exportLine.AppendFormat("{0}{1}", bd.Betrag.ToString(CultureInfo.GetCultureInfo("en-US")), SEPARATOR);
                                            exportLine.AppendFormat("{0}", Uri.EscapeDataString(bd.Buchungstext));
                                            buchung.Dispose();
                                        }
                                        else
                                        {
                                            // Nine separators keep the posting columns in place
                                            // when the item has no posting, so the account columns
                                            // start at the same position.
                                            exportLine.Append(';', 9);
                                        }

                                        // This lookup goes by project, posting year and month, so
                                        // it can find accounts that WriteSachKonto never cached.
                                        KontoData kontoData = this._kontoDataCache.GetKontoData(fibuProject, op.BuchungsdatumJahr, op.BuchungsdatumMonat, op.KontoNr);
                                        if (kontoData != null)
                                        {
                                            exportLine.Append(SEPARATOR);
                                            exportLine.AppendFormat("{0}{1}", kontoData.KontoId, SEPARATOR);
                                            // The account type is KontoArt plus one, as in the KZ
                                            // lines.
                                            exportLine.AppendFormat("{0}{1}", (int)(kontoData.KontoArt + 1), SEPARATOR);
                                            exportLine.AppendFormat("{0}", PrepareStringForCSVOutput(kontoData.Langbezeichnung));
                                        } else
                                        {
                                            // Three separators leave the kontoId, kontoTyp and
                                            // kontoLangbezeichnung columns empty.
                                            exportLine.Append(';', 3);
                                            Static.Trace.TraceInformation(string.Format("ExportToolExport.WriteOPDatenOffen(): Error getting kontoData for konto {0}.", op.KontoNr));
                                        }

                                        // The counter account is also looked up in the posting's
                                        // month, but only its id is written.
                                        kontoData = this._kontoDataCache.GetKontoData(fibuProject,
                                            op.BuchungsdatumJahr, op.BuchungsdatumMonat, bd.GegenKontoNr);
                                        if (kontoData != null)
                                        {
                                            exportLine.Append(SEPARATOR);
                                            exportLine.AppendFormat("{0}", kontoData.KontoId);
                                        }
                                        else
                                        {
                                            // Without account data only the separator is written,
                                            // which leaves gegenkontoId empty.
                                            exportLine.Append(SEPARATOR);
                                            Static.Trace.TraceInformation(string.Format("ExportToolExport.WriteOPDatenOffen(): Error getting kontoData for konto {0}.", bd.GegenKontoNr));
                                        }
                                        bd.Dispose();
                                    }
                                    // When the item has no posting detail, the line holds only the
                                    // record type 1.
                                    outFile.WriteLine(exportLine.ToString());
                                    // Each item is disposed after its line is written.
                                    op.Dispose();
                                }
                                outFile.Close();
                            }
                            progress.MaxCount = 0; // to close progressbar
                            ApplicationFactory.Application.OnRaiseProgress(this, progress);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Aufruf von libBWA.dll
        /// </summary>
        public IList<string> WriteBWAs(string outputPath, string configFileBWA, DateTime wjBegin, int periodeNr, int awkNr, bool prevYear)
        {
            // Returns an empty list when the evaluation export fails to start; otherwise it
            // returns the files that export reports.
            IList<string> exportedFiles = new List<string>();
            var bwaExport = new BWAExport();
            if (bwaExport.Start(_mandant, DorrinexRConnect.ConnectionType, outputPath, configFileBWA, wjBegin, periodeNr, awkNr, prevYear))
            {
                exportedFiles = bwaExport.ExportedFiles;
            }
            return exportedFiles;
        }

        /// <summary>
        /// Writes the leaf cost centres of every cost circle in the controlling project. It returns
        /// false without creating a file when the project is missing, abstract, not a controlling
        /// project, or has no cost circles.
        /// </summary>
        public bool WriteKostenStellenStammdaten(string fileName)
        {
            var success = false;
            using (var pCont = this._mandant.GetProject(ProjektSachgebiet.psKOST, 0))
            {
                if (pCont == null || pCont.IsAbstract)
                {
                    return false;
                }

                var project = pCont as IControllingProject;
                if (project == null)
                {
                    return false;
                }

                DateTime? asOfDate = null;
                // asOfDate stays null when no non-plan year contains _bisDate. Cost centres are
                // then read without a reference date.
                if (project.AnzahlWJ >= 0)
                {
                    for (int i = 0; i < project.AnzahlWJ; ++i)
                    {
                        // Only non-plan years are considered. The loop stops at the first year
                        // that contains _bisDate.
                        var wj = project.GetWJAt(i);
                        // Example with calendar years and _bisDate in June of the second year: the
                        // second year contains it, so asOfDate becomes _bisDate. With _bisDate
                        // after the last year, asOfDate stays null.
                        if (!wj.Planjahr
                            && wj.Beginn <= this._bisDate && wj.Ende >= this._bisDate)
                        {
                            asOfDate = this._bisDate;
                            wj.Dispose();
                            break;
                        }
                        wj.Dispose();
                    }
                }

                // Without cost circles no file is created and false is returned.
                if (project.AnzahlKostkreise <= 0)
                {
                    return false;
                }

                // The file is created only after the checks above, so an early false return leaves
                // no file behind.
                using (StreamWriter outFile = new StreamWriter(fileName, false, UTF8WITHOUTBOM))
                {
                    var progress = new ProgressEventArgs("", "", "Export Kostenstellen...", 0, 1000);
                    // Both the header and the data lines end with a separator.
                    outFile.WriteLine("Kost;Kostenstelle;KStBez;Verantwortlich;KStKurzBez;");

                    var outputLine = new StringBuilder();
                    for (int i = 0; i < project.AnzahlKostkreise; ++i)
                    {
                        // A null cost circle or a null cost-centre list is skipped.
                        var kostenkreis = project.GetKostkreisAt(i);
                        if (kostenkreis != null)
                        {
                            var kostenstellen = kostenkreis.GetKostenstellen(asOfDate);
                            if (kostenstellen != null)
                            {
                                // Only leaf cost centres are exported; entries marked as Bereich
                                // are skipped.
                                foreach (var kstLeaf in kostenstellen.Where((kostenStelle) => !kostenStelle.Bereich))
                                {
                                    // Progress is raised for every cost-centre line, not once
                                    // every 100.
                                    ApplicationFactory.Application.OnRaiseProgress(this, progress);
                                    progress.Current++;
                                    outputLine.Clear();
                                    // Example: circle 1 and cost centre 4711 give
                                    // 1;4711;"name";"responsible";"short name";.
                                    outputLine.AppendFormat("{0}{1}", kostenkreis.KostKreisNr, SEPARATOR);
                                    outputLine.AppendFormat("{0}{1}", kstLeaf.Nummer, SEPARATOR);
                                    outputLine.AppendFormat("{0}{1}", PrepareStringForCSVOutput(kstLeaf.GetBezeichnung()), SEPARATOR);
                                    outputLine.AppendFormat("{0}{1}", PrepareStringForCSVOutput(kstLeaf.Verantwortlicher), SEPARATOR);
                                    outputLine.AppendFormat("{0}{1}", PrepareStringForCSVOutput(kstLeaf.GetKurzBezeichnung()), SEPARATOR);
                                    outFile.WriteLine(outputLine.ToString());
                                    // The method returns true only if at least one cost centre
                                    // line was written.
                                    success = true;
                                }
                            }
                        }
                    }

                    progress.MaxCount = 0; // to close progressbar
                    ApplicationFactory.Application.OnRaiseProgress(this, progress);
                }
            }

            return success;
        }

        /// <summary>
        /// Returns the same value that the Firma line writes as needDomainDelete.
        /// </summary>
        public bool WasCompleteCopyRecognized()
        {
            return _needProjectDelete;
        }

        /// <summary>
        /// True once a journal reader of this instance has met a change in a period before
        /// _wjBeginn.
        /// </summary>
        public bool WhereChangesInPrevWjRecognized()
        {
            return _recognizedChangesInPrevWj;
        }
    }
}
