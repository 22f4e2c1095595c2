/*
 * Opens the foundation's modal dialogs and turns each outcome into a result object. Each method
 * creates its dialog in a using block and shows it modally. Only when the user confirms with OK
 * are the entered values copied into the result; otherwise the result carries just the
 * DialogResult. Both database selection overloads share GetResult, which uses the display mode to
 * decide between one focused database and all activated databases.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.LogManager;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using Dorrinex.EnterpriseManager.Host;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Öffnet die Dialoge der Foundation und gibt ihr Ergebnis zurück.
    /// </summary>
    public static class FoundationDialogStarter
    {
        public static DorrinexPathDialogResult ShowDorrinexPathDialog(string defaultLogPath)
        {
            // The dialog is disposed when the using block ends, so every value must be read from
            // it before the return.
            using (var dialog = new DorrinexInstallationPfad(defaultLogPath))
            {
                // The DialogResult is stored even on cancel, so callers can tell the cases apart.
                var result = new DorrinexPathDialogResult { DialogResult = dialog.ShowDialog() };
                if (result.DialogResult == DialogResult.OK)
                {
                    result.Name = dialog.Bezeichnung;
                    result.InstallationPath = dialog.GetInstallationsPfad();
                    result.LogPath = dialog.GetLogPfad();
                    result.UncAccess = dialog.UncCredentialAccess;
                }
                return result;
            }
        }

        public static DatabaseSelectionResult ShowDatabaseSelectionDialog(DatenbankauswahlAnzeigeModus mode, bool includeCustom, string server)
        {
            using (var dialog = new Datenbankauswahl(mode, includeCustom, server))
            {
                // Passing the same mode to the dialog and to GetResult keeps the single or
                // multiple branch in line with what the dialog showed.
                return GetResult(dialog, mode);
            }
        }

        public static DatabaseSelectionResult ShowDatabaseSelectionDialog(bool includeCustom, bool noInternalSelection, string server)
        {
            using (var dialog = new Datenbankauswahl(includeCustom, noInternalSelection, server))
            {
                // This overload is always evaluated as single selection, so at most one database
                // is returned.
                return GetResult(dialog, DatenbankauswahlAnzeigeModus.EinDatenbankauswahl);
            }
        }

        /// <summary>
        /// Einzelauswahl: die fokussierte Datenbank; Mehrfachauswahl: die aktivierten.
        /// </summary>
        private static DatabaseSelectionResult GetResult(Datenbankauswahl dialog, DatenbankauswahlAnzeigeModus mode)
        {
            // SelectedDbs starts as an empty list, so callers get an empty list, not null, on
            // cancel.
            var result = new DatabaseSelectionResult { DialogResult = dialog.ShowDialog(), SelectedDbs = new List<DatenbankInfo>() };
            if (result.DialogResult == DialogResult.OK)
            {
                if (mode == DatenbankauswahlAnzeigeModus.EinDatenbankauswahl || mode == DatenbankauswahlAnzeigeModus.EinDatenpfadauswahl)
                {
                    var info = dialog.GetSelectedDatenbank();
                    // A null from the dialog leaves the list empty even after OK.
                    if (info != null)
                    {
                        result.SelectedDbs.Add(info);
                    }
                }
                else
                {
                    // Multiple selection reads the application-wide database list filtered by
                    // IsActivated rather than asking the dialog. For example, three activated out
                    // of five known databases yields those three.
                    result.SelectedDbs.AddRange(Framework.Application.Instance.AllDatabaseInfos.Where(x => x.IsActivated));
                }
            }
            return result;
        }

        public static void ShowLogFilesDialog(string plugin, LogfileContentType contentType, Control owner)
        {
            using (var form = new LogfilesForm(plugin, contentType))
            {
                form.ShowDialog(owner);
            }
        }
    }
}
