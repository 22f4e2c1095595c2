using System;
using System.Linq;

namespace Dorrinex.EnterpriseManager.Host
{
    internal static class Program
    {
        /// <summary>
        /// Startet das Enterprise Management Tool mit seinem Hauptfenster; mit dem Argument "erweitert"
        /// im erweiterten Modus (globale Einstellungen mit E-Mail-Versand).
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Foundation.Framework.Application.Instance.ModeManager.ExtendedMode = args.Contains("erweitert");
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new HauptFenster());
        }
    }
}
