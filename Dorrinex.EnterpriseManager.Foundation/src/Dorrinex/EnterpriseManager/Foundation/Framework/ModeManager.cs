namespace Dorrinex.EnterpriseManager.Foundation.Framework
{
    /// <summary>
    /// Betriebsart der Anwendung; im erweiterten Modus sind zusätzliche Einstellungen
    /// (z.B. E-Mail-Versand) sichtbar.
    /// </summary>
    public class ModeManager
    {
        public bool ExtendedMode { get; set; }
    }
}
