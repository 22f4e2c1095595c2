/*
 * Builds one BWA configuration per line of a semicolon-separated file, each starting from the base
 * configuration passed to the constructor. The evaluation circle is looked up once on the client
 * for all lines. Each line supplies the evaluation key, two headings, the frame and the density.
 * Period and evaluation circle are taken from the base configuration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RConnect.Definitions;

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// BWA-Konfiguration für die Datenbankverbindung. Die Datei hat je BWA eine Zeile
    /// "AuswertungsartKey;Ueberschrift1;Ueberschrift2;BwaRahmen;BwaDichte"; leere Zeilen und
    /// Zeilen mit "#" am Anfang zählen nicht. Mandant, Wirtschaftsjahr, Periode und
    /// Auswertungskreis kommen aus der Basiskonfiguration.
    /// </summary>
    public class ExportToolHelperDorrinex : IExportToolHelper
    {
        private readonly IMandant _mandant;
        private readonly BWAConfig _baseConfig;

        public ExportToolHelperDorrinex(IMandant mandant, BWAConfig baseConfig)
        {
            _mandant = mandant;
            _baseConfig = baseConfig;
        }

        public List<BWAConfig> ReadBwaInfoParams(string configFile)
        {
            // If the client returns no list, or no entry with the base configuration's number,
            // every configuration gets a new Auswertungskreis object that carries only that
            // number.
            var auswertungskreis = (_mandant.LoadAuswertungskreise() ?? new List<RConnect.Definitions.Fibu.Auswertungskreis>())
                .FirstOrDefault(a => a.AuswertungskreisID == _baseConfig.AuswertungskreisNummer);
            var configs = new List<BWAConfig>();
            // Lines are trimmed before the check, so an indented "#" line is also skipped; a file
            // with no data lines gives an empty list.
            foreach (var line in File.ReadAllLines(configFile).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                var fields = line.Split(';');
                var config = new BWAConfig(_baseConfig);
                config.AuswertungsartKey = fields[0];
                config.Ueberschrift1 = fields.Length > 1 ? fields[1] : string.Empty;
                config.Ueberschrift2 = fields.Length > 2 ? fields[2] : string.Empty;
                // Missing trailing fields fall back to "" or 0, and fields past the fifth are
                // ignored; for example, "K;A;B;3" gives frame 3 and density 0. A field that is
                // present but not numeric makes int.Parse throw, and no list is returned.
                config.Parameter.BwaRahmen = fields.Length > 3 ? int.Parse(fields[3]) : 0;
                config.Parameter.BwaDichte = fields.Length > 4 ? int.Parse(fields[4]) : 0;
                config.Parameter.Periode = _baseConfig.PeriodeNr;
                config.Parameter.Auswertungskreis = auswertungskreis ?? new RConnect.Definitions.Fibu.Auswertungskreis { AuswertungskreisID = _baseConfig.AuswertungskreisNummer };
                configs.Add(config);
            }
            return configs;
        }
    }
}
