using System;

namespace Dorrinex.EnterpriseManager.Host
{
    internal static class Program
    {
        /// <summary>
        /// Startet das Enterprise Management Tool mit seinem Hauptfenster.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new HauptFenster());
        }
    }
}
