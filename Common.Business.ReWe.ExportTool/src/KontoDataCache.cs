/*
 * Caches account data per fiscal year and account number so that booking and open-item rows can be
 * filled without reading each account again. A missing account is read lazily from the fiscal
 * year, stored through AddKontoData, and then served from the dictionary. The overload that takes
 * a project resolves the fiscal year from the booking month first.
 */
using System;
using System.Collections.Generic;
using RConnect.Definitions.Fibu;

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// Kontodaten, die die Buchungs- und OP-Zeilen zu ihren Konten schreiben.
    /// </summary>
    public class KontoData
    {
        public Guid KontoId { get; set; }
        public KontoArt KontoArt { get; set; }
        public string Langbezeichnung { get; set; }
        public bool IsFinanzkonto { get; set; }
        public bool IsSteuerkonto { get; set; }
        public KontoBilanzBereichV2 BilanzBereich { get; set; }
    }

    /// <summary>
    /// Kontodaten je Wirtschaftsjahr (Beginn) und Kontonummer.
    /// </summary>
    public class KontoDataCache
    {
        private readonly Dictionary<string, KontoData> _kontoData = new Dictionary<string, KontoData>();

        /// <summary>
        /// The key is the fiscal year's start as eight digits (yyyyMMdd), a slash, and then the
        /// account number. The same account number in two fiscal years therefore gets two entries.
        /// </summary>
        private static string Key(IWirtschaftsjahr wj, int kontoNr)
        {
            return wj.Beginn.ToString("yyyyMMdd") + "/" + kontoNr;
        }

        public void AddKontoData(IWirtschaftsjahr wj, IKonto konto)
        {
            var data = new KontoData
            {
                KontoId = konto.GetCreateKontoGuid(true),
                KontoArt = konto.KontoArt,
                Langbezeichnung = konto.Langbezeichnung
            };
            // Without a ledger account, IsFinanzkonto and IsSteuerkonto stay false and
            // BilanzBereich keeps its default value.
            using (var sachKonto = konto.GetSachKonto())
            {
                if (sachKonto != null)
                {
                    data.IsFinanzkonto = sachKonto.IsFinanzkonto();
                    data.IsSteuerkonto = sachKonto.IsSteuerkonto();
                    data.BilanzBereich = sachKonto.GetBilanzBereichSimple();
                }
            }
            // Adding the same year and account again replaces the earlier entry.
            _kontoData[Key(wj, konto.Nummer)] = data;
        }

        /// <summary>
        /// Ein Konto, das der Cache noch nicht hält, wird aus dem Wirtschaftsjahr gelesen und
        /// aufgenommen; ohne Wirtschaftsjahr oder Konto null.
        /// </summary>
        public KontoData GetKontoData(IWirtschaftsjahr wj, int kontoNr)
        {
            KontoData data = null;
            // TryGetValue fills data on a hit. With a null fiscal year the lookup is skipped and
            // null is returned, as it is when the account does not exist.
            if (wj != null && !_kontoData.TryGetValue(Key(wj, kontoNr), out data))
            {
                using (var konto = wj.GetKonto(kontoNr))
                {
                    if (konto != null)
                    {
                        AddKontoData(wj, konto);
                        data = _kontoData[Key(wj, kontoNr)];
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Sucht im Wirtschaftsjahr des Buchungsmonats.
        /// </summary>
        public KontoData GetKontoData(IFibuProject project, int jahr, int monat, int kontoNr)
        {
            // The month must be between 1 and 12, otherwise the DateTime constructor throws. The
            // fiscal year is disposed after the lookup, while the returned KontoData keeps its
            // copied values.
            using (var wj = project.GetWJ(new DateTime(jahr, monat, 1)))
            {
                return GetKontoData(wj, kontoNr);
            }
        }
    }
}
