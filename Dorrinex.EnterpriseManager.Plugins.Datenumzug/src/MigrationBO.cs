/*
 * Checks a source and a destination installation and copies a selected subset of the source's
 * files into the destination, reporting progress through a BackgroundWorker. The selection is held
 * as lower-cased path keys. The constructor restores it from plugin settings, SelectedDirList
 * turns it into a pre-selected directory tree, and ResetSelectedPaths reads the tree back.
 * SetFileCountAndSize expands the keys into relative file paths and a byte total. Validate and
 * MigrateAll both clear and refill ErrorMessages, and a rerun of MigrateAll copies only the files
 * recorded as SkippedFile by the call before it. Errors and steps go to one log writer, which is
 * saved and possibly mailed after each copy run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.LogManager;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    /// <summary>
    /// Geschäftsobjekt des Datenumzugs: prüft Quell- und Zielinstallation und kopiert die ausgewählten
    /// Verzeichnisse und Dateien der Quelle in das Ziel.
    /// Pfadschlüssel (Auswahl, Pflicht- und Sperrliste) sind relative Pfade in Kleinschreibung, Verzeichnisse
    /// mit abschließendem Backslash ("daten\"), Dateien ohne; der Schlüssel "\" steht für die ganze Quelle.
    /// </summary>
    public class MigrationBO : IDisposable
    {
        /// <summary>
        /// Holds one string: the source path followed by the selected keys, joined with '|'.
        /// </summary>
        private const string SelectedPathsSettingName = "selectedPaths";
        private const string TomainIniName = "tomain.ini";
        /// <summary>
        /// Services whose name starts with this prefix, ignoring case, are stopped and restarted
        /// around copying.
        /// </summary>
        private const string ServiceNamePrefix = "DORRINEX";

        /// <summary>
        /// Zuletzt angelegtes Geschäftsobjekt; die Nodes der Verzeichnisauswahl fragen darüber die Pflichtpfade ab.
        /// </summary>
        public static MigrationBO Instance { get; private set; }

        /// <summary>
        /// Dateien, die nie kopiert werden, weil sie zur jeweiligen Installation gehören (Schlüssel mit Backslash).
        /// </summary>
        public static readonly List<string> BlackList = new List<string> { "tomain.ini\\", "db.cfg\\" };

        /// <summary>
        /// May be null; the selection is then neither restored nor saved.
        /// </summary>
        private readonly PluginSettings _settings;
        /// <summary>
        /// Built on the first read of SelectedDirList.
        /// </summary>
        private TreeListNodeFileSystemDir _selectedDirList;
        /// <summary>
        /// Keys such as "daten\" or "bin\a.dll"; "\" selects the whole source.
        /// </summary>
        private List<string> _selectedPaths;
        /// <summary>
        /// Relative paths in their on-disk spelling, not the lower-cased keys, so they combine
        /// directly with source and destination.
        /// </summary>
        private List<string> _filesToCopy = new List<string>();
        private ulong _bytesToCopy;
        /// <summary>
        /// Counts only files actually written in the current MigrateAll run; kept existing files
        /// add nothing.
        /// </summary>
        private ulong _bytesCopied;
        /// <summary>
        /// Created during construction, so Application.Instance must be available by then; it is
        /// saved in WriteLog.
        /// </summary>
        private readonly ILogfileWriter _log = Application.Instance.LogfileProvider.CreateNewLogfileWriter("Datenumzug", LogfileType.Web, LogfileContentType.SecurityRelevant);

        public string SourceDirPath { get; private set; }
        public string DestinationDirPath { get; private set; }
        public HostLoginData DestinationLoginData { get; private set; }
        /// <summary>
        /// Cleared at the start of both Validate and MigrateAll, so it holds the findings of the
        /// last call only.
        /// </summary>
        public List<ErrorMessage> ErrorMessages { get; private set; }
        public bool Overwrite { get; set; }
        public bool StopDorrinexServices { get; set; }
        public bool EMailInPluginActivated { get; set; }
        public string DatabaseSection { get; set; } = string.Empty;

        /// <summary>
        /// Verzeichnisse, die immer kopiert werden und in der Auswahl nicht abgewählt werden können.
        /// </summary>
        public List<string> MandatoryDirList { get; private set; } = new List<string> { "daten\\" };

        /// <summary>
        /// Pfade aus der tomain.ini der Quelle, die außerhalb der Quellinstallation liegen und nicht mitkopiert werden.
        /// </summary>
        public List<string> TomainDeviantPaths { get; private set; } = new List<string>();

        public int FilesToCopy { get { return _filesToCopy.Count; } }
        public string DirSizeToCopy { get { return FormatSize(_bytesToCopy); } }
        public string DirCurrentSizeCopied { get { return FormatSize(_bytesCopied); } }

        public MigrationBO(string sourceDirPath, string destinationDirPath, PluginSettings settings)
        {
            SourceDirPath = sourceDirPath;
            DestinationDirPath = destinationDirPath;
            // The host is the server part of a UNC path or this machine's name. The last argument
            // is true exactly when the destination is not a UNC path.
            DestinationLoginData = new HostLoginData(GetHost(destinationDirPath), "", "", "", !IsUnc(destinationDirPath));
            ErrorMessages = new List<ErrorMessage>();
            _settings = settings;

            // Die gespeicherte Auswahl ("<Quelle>|<Schlüssel>|...") gilt für ihre Quelle; sonst wird die ganze Quelle kopiert.
            PluginSetting saved = settings?[SelectedPathsSettingName];
            // Only the first value of the setting is read, split at every '|'.
            string[] parts = saved != null && saved.Any() ? saved.GetValueAt(0).Split('|') : new string[0];
            // The saved keys apply only if the first part equals this source path, ignoring case.
            // For example, "C:\Dorrinex|daten\|bin\a.dll" with source "c:\dorrinex" gives
            // ["daten\", "bin\a.dll"]. A selection stored for another source falls back to "\".
            _selectedPaths = parts.Length > 0 && parts[0].Equals(sourceDirPath, StringComparison.OrdinalIgnoreCase)
                ? parts.Skip(1).ToList()
                : new List<string> { "\\" };

            // The newest instance replaces any earlier one; Dispose takes this into account.
            Instance = this;
        }

        public bool IsMandatory(string key)
        {
            // Exact key match, so the directory key "daten\" does not match a file key "daten".
            return MandatoryDirList.Contains(key);
        }

        /// <summary>
        /// Verzeichnisbaum der Quelle mit der aktuellen Auswahl; Wurzel für die Verzeichnisauswahl.
        /// </summary>
        public TreeListNodeFileSystemDir SelectedDirList
        {
            get
            {
                if (_selectedDirList == null)
                {
                    // The root node has no parent and loads its children at once.
                    _selectedDirList = new TreeListNodeFileSystemDir(null, SourceDirPath, "", TreeListNodeFileSystemItem.ChildrenLoadMode.LoadImmediate);
                    // Union drops duplicates, and the mandatory keys are marked even when the
                    // restored selection lacks them. With the default "\", FindNode returns the
                    // root itself, so the whole tree is selected.
                    foreach (string key in _selectedPaths.Union(MandatoryDirList))
                    {
                        TreeListNodeFileSystemItem node = FindNode(_selectedDirList, key);
                        if (node != null)
                        {
                            // Keys whose path no longer exists find no node and are dropped
                            // without notice.
                            node.Selected = true;
                        }
                    }
                }
                return _selectedDirList;
            }
            // A replaced tree is what the next ResetSelectedPaths reads.
            set { _selectedDirList = value; }
        }

        /// <summary>
        /// Übernimmt die Auswahl aus dem Verzeichnisbaum.
        /// </summary>
        public void ResetSelectedPaths()
        {
            var keys = new List<string>();
            // Reading the getter builds the tree first if it does not exist yet, so the keys then
            // match the restored selection.
            CollectSelected(SelectedDirList, keys);
            _selectedPaths = keys;
        }

        /// <summary>
        /// Ermittelt die zu kopierenden Dateien und ihre Größe aus der Auswahl.
        /// </summary>
        public void SetFileCountAndSize()
        {
            var files = new List<string>();
            ulong bytes = 0;
            if (Directory.Exists(SourceDirPath))
            {
                // The "\" key sets the top-level selected flag, so every file except blacklisted
                // ones is included.
                CollectFiles(new DirectoryInfo(SourceDirPath), "", _selectedPaths.Contains("\\"), files, ref bytes);
            }
            // The results are replaced even when the source is missing, leaving 0 files and 0
            // bytes.
            _filesToCopy = files;
            _bytesToCopy = bytes;
        }

        public void SaveSelectedPathsSetting()
        {
            if (_settings == null)
            {
                return;
            }

            // For example, source "C:\Dorrinex" with keys "daten\" and "bin\" is stored as
            // "C:\Dorrinex|daten\|bin\".
            string value = string.Join("|", new[] { SourceDirPath }.Concat(_selectedPaths));
            // The setting is created on the first save and overwritten at index 0 afterwards.
            if (_settings[SelectedPathsSettingName] == null)
            {
                _settings.Add(new PluginSetting(PluginSettingType.String, SelectedPathsSettingName, new List<string> { value }));
            }
            else
            {
                _settings[SelectedPathsSettingName].SetValueAt(0, value);
            }
            // Persists immediately, so the selection is kept even if no migration follows.
            _settings.Save();
        }

        /// <summary>
        /// Vergleicht die Softwarestände aus den tomain.ini: positiv, wenn die Quelle neuer ist, negativ, wenn das
        /// Ziel neuer ist, 0 bei gleichem oder unbekanntem Stand.
        /// </summary>
        public int CompareTargetToSourceStand()
        {
            string source = ReadIniValue(SourceDirPath, "Version", "Stand");
            string target = ReadIniValue(DestinationDirPath, "Version", "Stand");
            // A missing tomain.ini or Stand entry on either side counts as equal, so no version
            // error is raised.
            if (source == null || target == null)
            {
                return 0;
            }

            Version sourceVersion, targetVersion;
            // Numeric comparison handles multi-digit parts. For example, "5.2.10" against "5.2.9"
            // is positive, whereas an ordinal string comparison would call it negative.
            if (Version.TryParse(source, out sourceVersion) && Version.TryParse(target, out targetVersion))
            {
                return sourceVersion.CompareTo(targetVersion);
            }
            // Used when either value is not a Version string; characters are compared one by one.
            return string.CompareOrdinal(source, target);
        }

        /// <summary>
        /// Prüft, ob der Umzug möglich ist, und ermittelt Anzahl und Größe der Dateien. Gefundene Probleme stehen in
        /// ErrorMessages; true, wenn es keine gibt.
        /// </summary>
        public bool Validate(ref BackgroundWorker worker)
        {
            // Findings of an earlier Validate or MigrateAll are discarded.
            ErrorMessages.Clear();
            // The main bar spans 0 to 4, while the detail bar moves through 25, 50, 75 and 100
            // percent.
            Report(worker, ProgressEventArgs.ProgressBarType.MainBar, ProgressEventArgs.ProgressType.Init, 0, 4, "Prüfung läuft", "");

            // Erreichbarkeit der Verzeichnisse
            if (!Directory.Exists(SourceDirPath))
            {
                AddError(ErrorMessage.ErrorPhase.Validate, ErrorMessage.ErrorType.RemoteLogin, SourceDirPath, "Das Quellverzeichnis ist nicht erreichbar.", false);
            }
            if (!Directory.Exists(DestinationDirPath))
            {
                AddError(ErrorMessage.ErrorPhase.Validate, ErrorMessage.ErrorType.RemoteLogin, DestinationDirPath, "Das Zielverzeichnis ist nicht erreichbar.", false);
            }
            Report(worker, ProgressEventArgs.ProgressBarType.DetailBar, ProgressEventArgs.ProgressType.Update, 25, 100, "Prüfung läuft", "");

            // The remaining checks read files in both directories, so they run only when both are
            // reachable.
            if (!ErrorMessages.Any())
            {
                // tomain.ini der Quelle
                TomainDeviantPaths = new List<string>();
                if (!File.Exists(Path.Combine(SourceDirPath, TomainIniName)))
                {
                    AddError(ErrorMessage.ErrorPhase.Validate, ErrorMessage.ErrorType.TomainIni, TomainIniName, "Das Quellverzeichnis ist keine DORRINEX Installation (tomain.ini fehlt).", false);
                }
                else
                {
                    // Innerhalb liegt nur die Quelle selbst und was darunter liegt, nicht ein Geschwister wie "<Quelle>-archiv".
                    string sourceFolder = SourceDirPath.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                    // Every value in the "Pfade" section is checked; the entry names do not
                    // matter.
                    foreach (string path in ReadIniSection(SourceDirPath, "Pfade").Values)
                    {
                        // Relative paths always count as inside. A rooted path counts as inside
                        // when, with one trailing separator, it starts with the source folder.
                        // With source "C:\Dorrinex", "C:\Dorrinex\Daten" is inside and "D:\Daten"
                        // is deviant.
                        if (Path.IsPathRooted(path) && !(path.TrimEnd('\\', '/') + Path.DirectorySeparatorChar).StartsWith(sourceFolder, StringComparison.OrdinalIgnoreCase))
                        {
                            TomainDeviantPaths.Add(path);
                            // The error is marked continuable, but like any entry it still makes
                            // Validate return false.
                            AddError(ErrorMessage.ErrorPhase.Validate, ErrorMessage.ErrorType.TomainIni, path, "Der Pfad aus der tomain.ini liegt außerhalb der Quellinstallation und wird nicht mitkopiert.", true);
                        }
                    }
                }

                // Softwarestand
                int stand = CompareTargetToSourceStand();
                // A difference in either direction is a blocking error; an unknown Stand gives 0
                // and passes.
                if (stand != 0)
                {
                    AddError(ErrorMessage.ErrorPhase.Validate, ErrorMessage.ErrorType.DorrinexSoftware, DestinationDirPath,
                        stand > 0 ? "Die DORRINEX Software ist auf dem Quell-System neuer als auf dem Ziel-System." : "Die DORRINEX Software ist auf dem Ziel-System neuer als auf dem Quell-System.", false);
                }
                Report(worker, ProgressEventArgs.ProgressBarType.DetailBar, ProgressEventArgs.ProgressType.Update, 50, 100, "Dateien werden gezählt", "");

                // Anzahl und Größe, freier Speicher im Ziel
                SetFileCountAndSize();
                Report(worker, ProgressEventArgs.ProgressBarType.DetailBar, ProgressEventArgs.ProgressType.Update, 75, 100, "Speicherplatz wird geprüft", "");
                long free = GetFreeSpace(DestinationDirPath);
                // -1 means the free space is unknown, and the check is skipped. Otherwise, for
                // example, 500 MB free against 800 MB to copy is an error.
                if (free >= 0 && (ulong)free < _bytesToCopy)
                {
                    AddError(ErrorMessage.ErrorPhase.Validate, ErrorMessage.ErrorType.FreeSpace, DestinationDirPath,
                        $"Im Ziel sind nur {FormatSize((ulong)free)} frei, zu kopieren sind {DirSizeToCopy}.", false);
                }
            }

            // Continuable entries count too, so ok is true only with an empty list.
            bool ok = !ErrorMessages.Any();
            Log($"Prüfung {SourceDirPath} -> {DestinationDirPath}: {FilesToCopy} Dateien, {DirSizeToCopy}, {(ok ? "ohne Fehler" : ErrorMessages.Count + " Fehler")}");
            Report(worker, ProgressEventArgs.ProgressBarType.DetailBar, ProgressEventArgs.ProgressType.Done, 100, 100, "Prüfung läuft", "");
            Report(worker, ProgressEventArgs.ProgressBarType.MainBar, ProgressEventArgs.ProgressType.Done, 4, 4, ok ? "Prüfung abgeschlossen" : "Prüfung mit Fehlern abgeschlossen", "");
            return ok;
        }

        /// <summary>
        /// Kopiert die ausgewählten Dateien, bei rerun nur die zuvor übersprungenen. Vorhandene Dateien bleiben ohne
        /// Overwrite stehen; Dateien, die sich nicht kopieren lassen, werden als SkippedFile gemeldet.
        /// </summary>
        public bool MigrateAll(bool rerun, ref BackgroundWorker worker)
        {
            List<string> files;
            if (rerun)
            {
                // The names of SkippedFile entries are the relative paths recorded in the catch
                // below, so they can be copied again directly. This must happen before
                // ErrorMessages is cleared.
                files = ErrorMessages.Where(err => err.Type == ErrorMessage.ErrorType.SkippedFile).Select(err => err.Name).ToList();
            }
            else
            {
                // A normal run recounts from the current selection instead of relying on an
                // earlier Validate.
                SetFileCountAndSize();
                files = _filesToCopy;
            }
            ErrorMessages.Clear();
            // Bytes copied are counted from zero for this run only, a rerun included.
            _bytesCopied = 0;
            bool cancelled = false;

            Log($"Datenumzug {(rerun ? "(Wiederholung übersprungener Dateien) " : "")}{SourceDirPath} -> {DestinationDirPath}, {files.Count} Dateien, überschreiben: {(Overwrite ? "ja" : "nein")}");
            if (StopDorrinexServices)
            {
                // Services are stopped before the first file and restarted at the end, even when
                // the run was cancelled.
                StopServices();
            }

            ulong count = (ulong)files.Count;
            Report(worker, ProgressEventArgs.ProgressBarType.MainBar, ProgressEventArgs.ProgressType.Init, 0, count, "Dateien werden kopiert", "");
            for (int i = 0; i < files.Count && !cancelled; i++)
            {
                string relativePath = files[i];
                // Cancellation is checked before each file; the file in progress is handled by the
                // copy callback.
                if (worker != null && worker.CancellationPending)
                {
                    cancelled = true;
                    break;
                }

                var source = new FileInfo(Path.Combine(SourceDirPath, relativePath));
                var destination = new FileInfo(Path.Combine(DestinationDirPath, relativePath));
                try
                {
                    // Existing files are kept and logged, but not reported as errors and not added
                    // to _bytesCopied.
                    if (destination.Exists && !Overwrite)
                    {
                        Log($"Nicht überschrieben: {relativePath}");
                    }
                    else
                    {
                        // Creates every missing directory on the way to the file.
                        Directory.CreateDirectory(destination.DirectoryName);
                        // Per-file state for the callback, so the detail bar starts over for each
                        // file.
                        int lastPercent = -1;
                        // A ref parameter cannot be captured by a lambda, so the callback uses
                        // this local copy.
                        BackgroundWorker bWorker = worker;
                        CustomFileMover.CopyFile(source, destination, CopyFileOptions.None, (src, dst, state, total, transferred) =>
                        {
                            if (bWorker != null && bWorker.CancellationPending)
                            {
                                // A pending cancellation stops the current file's copy from inside
                                // the callback.
                                return CopyFileCallbackAction.Cancel;
                            }
                            // An empty file counts as complete, which avoids dividing by zero; 512
                            // of 2048 bytes gives 25.
                            int percent = total == 0 ? 100 : (int)(transferred * 100 / total);
                            // Reporting only on a change limits the detail bar to at most 101
                            // updates per file, however many chunks the copy uses.
                            if (percent != lastPercent)
                            {
                                lastPercent = percent;
                                Report(bWorker, ProgressEventArgs.ProgressBarType.DetailBar, ProgressEventArgs.ProgressType.Update, (ulong)percent, 100, "Dateien werden kopiert", relativePath);
                            }
                            return CopyFileCallbackAction.Continue;
                        }, null);
                        // Added only after CopyFile returns without an exception.
                        _bytesCopied += (ulong)source.Length;
                    }
                }
                catch (OperationCanceledException)
                {
                    // The loop condition then ends the run; the files after this one are not
                    // attempted.
                    cancelled = true;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    // IOException and UnauthorizedAccessException skip only this file, and its
                    // relative path is kept for a rerun. Other exception types are not caught
                    // here.
                    AddError(ErrorMessage.ErrorPhase.Copy, ErrorMessage.ErrorType.SkippedFile, relativePath, ex.Message, true);
                }

                // The main bar advances after every file, whether copied, kept or skipped; the 3rd
                // of 12 files gives 25 percent.
                Report(worker, ProgressEventArgs.ProgressBarType.MainBar, ProgressEventArgs.ProgressType.Update, (ulong)(i + 1), count, "Dateien werden kopiert", relativePath);
            }

            if (StopDorrinexServices)
            {
                // Only the services this run stopped are restarted.
                StartServices();
            }

            if (cancelled)
            {
                // Added after the services are restarted, so the notice follows any service
                // errors.
                AddError(ErrorMessage.ErrorPhase.Copy, ErrorMessage.ErrorType.None, "", "Der Datenumzug wurde abgebrochen.", true);
            }
            Log(cancelled ? "Datenumzug abgebrochen" : $"Datenumzug beendet, {DirCurrentSizeCopied} kopiert, {ErrorMessages.Count} Fehler");
            // The summary line is written before WriteLog, so it is part of the saved log; a mail
            // error added there also makes the result false.
            WriteLog();
            bool ok = !ErrorMessages.Any();
            Report(worker, ProgressEventArgs.ProgressBarType.MainBar, ProgressEventArgs.ProgressType.Done, count, count, ok ? "Fertig" : "Fertig mit Fehlern", "");
            return ok;
        }

        public void Dispose()
        {
            // Disposing an older instance leaves a newer Instance in place.
            if (Instance == this)
            {
                Instance = null;
            }
        }

        #region Hilfsmethoden

        private void StopServices()
        {
            // ServiceController is used only on Windows NT platforms; elsewhere the step is logged
            // and skipped.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                Log("Keine DORRINEX Dienste beendet: dieses System hat keine Windows-Dienste.");
                return;
            }

            // Only running services whose name starts with the prefix are touched.
            foreach (ServiceController service in ServiceController.GetServices().Where(s => s.ServiceName.StartsWith(ServiceNamePrefix, StringComparison.OrdinalIgnoreCase) && s.Status == ServiceControllerStatus.Running))
            {
                try
                {
                    service.Stop();
                    // Waits at most one minute. A timeout or a failing Stop lands in the catch, so
                    // the service is not recorded and will not be restarted.
                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(1));
                    // Recorded only once it has actually stopped.
                    DestinationLoginData.StoppedServices.Add(service.ServiceName);
                    Log($"Dienst beendet: {service.ServiceName}");
                }
                catch (Exception ex)
                {
                    AddError(ErrorMessage.ErrorPhase.Copy, ErrorMessage.ErrorType.StopService, service.ServiceName, ex.Message, true);
                }
            }
            // Checks the shared list, which StartServices empties after each run.
            if (!DestinationLoginData.StoppedServices.Any())
            {
                Log("Keine laufenden DORRINEX Dienste gefunden.");
            }
        }

        private void StartServices()
        {
            foreach (string name in DestinationLoginData.StoppedServices)
            {
                try
                {
                    using (var service = new ServiceController(name))
                    {
                        // Start is requested without waiting for the Running status.
                        service.Start();
                    }
                    Log($"Dienst gestartet: {name}");
                }
                catch (Exception ex)
                {
                    AddError(ErrorMessage.ErrorPhase.Copy, ErrorMessage.ErrorType.StartService, name, ex.Message, true);
                }
            }
            // Cleared even when some restarts failed, so the next run starts with an empty list.
            DestinationLoginData.StoppedServices.Clear();
        }

        private void CollectFiles(DirectoryInfo dir, string relativePath, bool selected, List<string> files, ref ulong bytes)
        {
            foreach (FileInfo file in dir.GetFiles())
            {
                string relative = Path.Combine(relativePath, file.Name);
                // Keys are compared in lower case, while the file list keeps the original
                // spelling.
                string key = relative.ToLower();
                // Blacklist entries carry a trailing backslash, so one is appended here. Top-level
                // "tomain.ini" becomes "tomain.ini\" and is excluded even under a whole selection,
                // while "sub\tomain.ini" gives "sub\tomain.ini\" and is not.
                if (!BlackList.Contains($"{key}\\") && (selected || _selectedPaths.Contains(key) || IsMandatory(key)))
                {
                    files.Add(relative);
                    bytes += (ulong)file.Length;
                }
            }

            foreach (DirectoryInfo sub in dir.GetDirectories())
            {
                string relative = Path.Combine(relativePath, sub.Name);
                string key = $"{relative.ToLower()}\\";
                // A directory is selected if an ancestor is, if its own key is chosen or if it is
                // mandatory; the flag is passed to everything below.
                bool subSelected = selected || _selectedPaths.Contains(key) || IsMandatory(key);
                // An unselected directory is still entered when a selected key lies below it. With
                // only "bin\plugins\x.dll" selected, "bin" and "bin\plugins" are visited, but only
                // that file is collected.
                if (subSelected || _selectedPaths.Any(p => p.StartsWith(relative.ToLower() + Path.DirectorySeparatorChar)))
                {
                    CollectFiles(sub, relative, subSelected, files, ref bytes);
                }
            }
        }

        private static void CollectSelected(TreeListNodeFileSystemItem node, List<string> keys)
        {
            // Selected is tri-state: true for a fully selected node, null for a partly selected
            // one, false for none.
            if (node.Selected == true)
            {
                // A fully selected node adds one key and its children are not visited; directories
                // get the trailing backslash.
                keys.Add($"{node.RelativePath.ToLower()}{(node is TreeListNodeFileSystemDir ? "\\" : "")}");
            }
            else if (node.Selected == null)
            {
                // Only partly selected nodes are descended into; unselected subtrees add nothing.
                foreach (TreeListNodeFileSystemItem child in node.Children)
                {
                    CollectSelected(child, keys);
                }
            }
        }

        /// <summary>
        /// Sucht den Node zum Schlüssel und lädt dazu die Unterknoten der Verzeichnisse auf dem Weg.
        /// </summary>
        private static TreeListNodeFileSystemItem FindNode(TreeListNodeFileSystemDir root, string key)
        {
            TreeListNodeFileSystemItem node = root;
            // "bin\plugins\" splits into "bin" and "plugins"; "\" gives no parts, so the root
            // itself is returned.
            string[] parts = key.TrimEnd('\\').Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string part in parts)
            {
                if (!node.ChildrenLoaded)
                {
                    // Children are loaded only when the walk needs them.
                    node.RefreshData(TreeListNodeFileSystemItem.ChildrenLoadMode.LoadImmediate);
                }
                // Names match ignoring case because keys are lower-cased; a missing part returns
                // null.
                node = node.Children.FirstOrDefault(x => x.Name.Equals(part, StringComparison.OrdinalIgnoreCase));
                if (node == null)
                {
                    return null;
                }
            }
            return node;
        }

        private static Dictionary<string, string> ReadIniSection(string installationPath, string section)
        {
            // Entry names are looked up ignoring case.
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string file = Path.Combine(installationPath, TomainIniName);
            // A missing file yields an empty dictionary, which ReadIniValue turns into null.
            if (File.Exists(file))
            {
                string current = null;
                foreach (string raw in File.ReadAllLines(file))
                {
                    string line = raw.Trim();
                    // A bracketed line starts a new section; lines before the first header belong
                    // to none and are ignored.
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        current = line.Substring(1, line.Length - 2).Trim();
                    }
                    else if (current != null && current.Equals(section, StringComparison.OrdinalIgnoreCase) && line.Contains("=") && !line.StartsWith(";"))
                    {
                        // Splits at the first '=': "Daten = D:\x=y" gives key "Daten" and value
                        // "D:\x=y". A repeated key keeps its last value.
                        int index = line.IndexOf('=');
                        values[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                    }
                }
            }
            return values;
        }

        private static string ReadIniValue(string installationPath, string section, string key)
        {
            string value;
            return ReadIniSection(installationPath, section).TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// Freier Platz des Laufwerks, auf dem das Verzeichnis liegt; -1, wenn er sich nicht ermitteln lässt.
        /// </summary>
        private static long GetFreeSpace(string path)
        {
            try
            {
                string fullPath = Path.GetFullPath(path);
                // The drive with the longest matching root name wins; "C:\Dorrinex" matches "C:\".
                // A UNC path matches no drive root and gives -1.
                DriveInfo drive = DriveInfo.GetDrives()
                    .Where(d => fullPath.StartsWith(d.Name, StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(d => d.Name.Length)
                    .FirstOrDefault();
                return drive != null ? drive.AvailableFreeSpace : -1;
            }
            catch (Exception)
            {
                // Any failure, such as an invalid path or a drive that is not ready, is reported
                // as unknown.
                return -1;
            }
        }

        private void AddError(ErrorMessage.ErrorPhase phase, ErrorMessage.ErrorType type, string name, string message, bool canContinue)
        {
            // Every error is logged as well, so the saved log holds it next to the progress lines.
            ErrorMessages.Add(new ErrorMessage(phase, type, name, message, canContinue));
            Log($"Fehler ({type}) {name}: {message}");
        }

        private static void Report(BackgroundWorker worker, ProgressEventArgs.ProgressBarType barType, ProgressEventArgs.ProgressType type, ulong count, ulong max, string info, string item)
        {
            // ReportProgress throws when the worker does not report progress, so such workers and
            // null are skipped.
            if (worker != null && worker.WorkerReportsProgress)
            {
                // The percent is count*100/max, so 3 of 4 gives 75; max 0 gives 100 to avoid
                // dividing by zero.
                worker.ReportProgress(max == 0 ? 100 : (int)(count * 100 / max), new ProgressEventArgs(barType, type, count, max, info, item));
            }
        }

        /// <summary>
        /// Der Schreiber versieht die Zeile mit der Zeit, zu der sie geschieht.
        /// </summary>
        private void Log(string line)
        {
            _log.WriteLine(line);
        }

        /// <summary>
        /// Schreibt die gesammelten Zeilen als Lauf ins Protokoll des Plugins und versendet ihn, wenn der Versand
        /// für alle Plugins oder für dieses eingeschaltet ist.
        /// </summary>
        private void WriteLog()
        {
            EMailConfig mailConfig = Application.Instance.GlobalConfig.MailConfig;
            try
            {
                // Unless mailing is on for all plugins or for this one, a new default EMailConfig
                // is passed instead of the global one.
                _log.Save(mailConfig.SendInAllPlugins || EMailInPluginActivated ? mailConfig : new EMailConfig());
            }
            catch (Exception ex) when (ex is System.Net.Mail.SmtpException || ex is FormatException || ex is InvalidOperationException)
            {
                // Mail failures of these types become a continuable error instead of ending the
                // run.
                AddError(ErrorMessage.ErrorPhase.Copy, ErrorMessage.ErrorType.None, "E-Mail", $"Die Benachrichtigung konnte nicht gesendet werden: {ex.Message}", true);
            }
        }

        private static string FormatSize(ulong bytes)
        {
            // Bytes are divided by 1048576, so 1572864 gives 1.5 MB, with at most two decimals and
            // the current culture's decimal separator.
            return $"{bytes / 1048576d:0.##} MB";
        }

        private static bool IsUnc(string path)
        {
            // Only a leading double backslash counts as UNC; a null path is not UNC.
            return path != null && path.StartsWith(@"\\");
        }

        private static string GetHost(string path)
        {
            // "\\srv01\share\dorrinex" gives "srv01"; any other path gives this machine's name.
            return IsUnc(path) ? path.TrimStart('\\').Split('\\')[0] : Environment.MachineName;
        }

        #endregion
    }
}
