using System.Collections.Generic;

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// Liest die BWA-Konfiguration; je Verbindungsart (Datenbank oder Akte) eine Umsetzung.
    /// </summary>
    public interface IExportToolHelper
    {
        List<BWAConfig> ReadBwaInfoParams(string configFile);
    }
}
