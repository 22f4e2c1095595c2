using System;

namespace Common.Business.ReWe.ExportTool.Start
{
    /// <summary>
    /// Kommandozeilenstart des ExportTools: die Argumente gehen an ExportTool, dann läuft Do().
    /// Ein Fehler beendet den Lauf mit seiner Meldung und Rückgabewert 1.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                new ExportTool(args).Do();
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
