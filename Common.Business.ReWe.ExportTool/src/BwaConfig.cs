using RConnect.Definitions.Fibu;
using System;

namespace Common.Business.ReWe.ExportTool
{
    public class BWAConfig
    {
        /// <summary>
        /// Contains the parameters for an info call.
        /// </summary>
        public BwaInfoParameter Parameter { get; set; }
        /// <summary>
        /// The BWA's AuswertungsartKey
        /// </summary>
        public string AuswertungsartKey { get; set; }

        /// <summary>
        /// Holds the corresponding Mandant's nummer
        /// </summary>
        public uint MandantNummer { get; set; }

        /// <summary>
        /// Determines if the corresponding Mandant is a kanzlei mandant
        /// </summary>
        public bool KanzleiMandant { get; set; }

        /// <summary>
        /// Start of the Wj the BWA belongs to
        /// </summary>
        public DateTime WJBegin { get; set; }

        /// <summary>
        /// The period the BWA is exported for
        /// </summary>
        public int PeriodeNr { get; set; }

        /// <summary>
        /// The Auswertungskreis the BWA is set up in
        /// </summary>
        public int AuswertungskreisNummer { get; set; }

        /// <summary>
        /// Contains the first title of the BWA.
        /// </summary>
        public string Ueberschrift1 { get; set; }

        /// <summary>
        /// Contains the second title line of the BWA.
        /// </summary>
        public string Ueberschrift2 { get; set; }

        public BWAConfig()
        {
            Parameter = new global::RConnect.Definitions.Fibu.BwaInfoParameter();
        }

        /// <summary>
        /// Copies only the identifying fields; Parameter starts as a fresh BwaInfoParameter from
        /// this(), and AuswertungsartKey and both titles stay unset.
        /// </summary>
        public BWAConfig(BWAConfig other) : this()
        {
            MandantNummer = other.MandantNummer;
            KanzleiMandant = other.KanzleiMandant;
            WJBegin = other.WJBegin;
            PeriodeNr = other.PeriodeNr;
            AuswertungskreisNummer = other.AuswertungskreisNummer;
        }
    }
}
