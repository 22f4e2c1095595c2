/*
 * Sets up the data file and registers an object picker provider, then opens eEinspruchDlg; Main
 * calls Einrichten before Application.Run, so the provider is registered before the dialog runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Dorrinex.ModelSystem.Contracts.Core;
using Dorrinex.ModelSystem.Runtime.Core;
using RConnect.Definitions;

namespace Common.App.Kanzlei.eEinspruch.Beispiel
{
    /// <summary>
    /// Der Teil der Kanzleianwendung: richtet Back Office (Datendatei) und Objektauswahlen ein und öffnet den
    /// Einspruchsdialog. Aufruf: eEinspruch.exe [Datendatei]
    /// </summary>
    public static class Program
    {
        public static void Einrichten(string datendatei)
        {
            // A null argument keeps the data file already set in ResourceConnection.
            if (datendatei != null)
                ResourceConnection.DatenDatei = datendatei;
            // A relative data file name resolves against the application's base directory, while a
            // rooted path from Main stays as it is.
            var pfad = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ResourceConnection.DatenDatei);
            ModelSystemServiceLocator.Instance.Register<IObjectPickerProvider>(new DatenPickerProvider(pfad));
        }

        [STAThread]
        public static void Main(string[] args)
        {
            // Without an argument, null is passed; otherwise the argument is first made absolute
            // against the current directory.
            Einrichten(args.Length > 0 ? Path.GetFullPath(args[0]) : null);
            Application.EnableVisualStyles();
            Application.Run(new eEinspruchDlg());
        }
    }
}
