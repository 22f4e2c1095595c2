using System;
using System.Linq;
using System.Xml.Serialization;
using Dorrinex.BusinessModel.Beratung.Base.Common;
using Dorrinex.BusinessModel.Beratung.Base.Enums;

namespace Dorrinex.BusinessModel.Beratung.Base.FiBu
{
    /// <summary>
    /// Datenstruktur für den aktuellen Stand eines Kontos
    /// </summary>   
    [Serializable()]
    public class KontoData : KontoInfo, ICloneable
    {
        /// <summary>
        /// MonatlicheSalden is computed once and cached. Setting AB, Soll or Haben sets this flag
        /// again, so the next read computes the balances anew.
        /// </summary>
        private bool _needUpdate = true;


        private decimal _anfangsBestand = 0;
        private YearValues _monatlicheSalden;
        private YearValues _monatlicheWerteSoll;
        private YearValues _monatlicheWerteHaben;


        /// <summary>
        /// Fortschreibungseigenschaften
        /// </summary>
        public KontoFortschreibung FortschreibungEigenschaften { get; set; }

        ///<summary>
        /// Anfangsbestand des Kontos (frei vergeben)
        ///</summary>
        public decimal AB
        {
            get => _anfangsBestand;
            set { _anfangsBestand = value; _needUpdate = true; }
        }

        /// <summary>
        /// Kontensalden (Soll) nach Monaten
        /// </summary>
        public YearValues MonatlicheWerteSoll
        {
            get => _monatlicheWerteSoll;
            set { _monatlicheWerteSoll = value; _needUpdate = true; }
        }
        /// <summary>
        /// Kontensalden (Haben) nach Monaten
        /// </summary>
        public YearValues MonatlicheWerteHaben
        {
            get => _monatlicheWerteHaben;
            set { _monatlicheWerteHaben = value; _needUpdate = true; }
        }

        /// <summary>
        /// Kontensalden
        /// </summary>
        [XmlIgnore]
        public YearValues MonatlicheSalden
        {
            get
            {
                if (_needUpdate)
                {
                    _monatlicheSalden = new YearValues();
                    // A Bestandskonto builds a running balance. For example AB 100 with months
                    // (10+-5) and (20+0) gives 105 and then 125, and the year value is the last
                    // one.
                    if (Art.Equals(Kontoart.Bestandskonto))
                    {
                        // When Soll or Haben is missing, an empty YearValues is cached.
                        if ((MonatlicheWerteSoll != null) && (MonatlicheWerteHaben != null))
                        {
                            // The length follows the Soll date range. A month beyond the end of
                            // MonthlyValues counts as 0.
                            var werte = new decimal?[GetPeriodenAnzahl(MonatlicheWerteSoll.StartDate, MonatlicheWerteSoll.EndDate)];
                            for (int i = 0; i < werte.Count(); i++)
                            {
                                if (i == 0)
                                {
                                    werte[i] = AB + (MonatlicheWerteSoll.MonthlyValues.ElementAtOrDefault(i) ?? 0) + (MonatlicheWerteHaben.MonthlyValues.ElementAtOrDefault(i) ?? 0);
                                }
                                else
                                {
                                    werte[i] = werte[i - 1] + (MonatlicheWerteSoll.MonthlyValues.ElementAtOrDefault(i) ?? 0) + (MonatlicheWerteHaben.MonthlyValues.ElementAtOrDefault(i) ?? 0);
                                }
                            }

                            _monatlicheSalden.MonthlyValues = werte;
                            _monatlicheSalden.Intervall = 1;
                            _monatlicheSalden.StartDate = MonatlicheWerteSoll.StartDate;
                            _monatlicheSalden.EndDate = MonatlicheWerteSoll.EndDate;
                            _monatlicheSalden.VerwendeteJahreswertBerechnungsmethode = YearValues.JahreswertBerechnung.LetzterWert;
                        }
                    }
                    else if ((MonatlicheWerteSoll != null) && (MonatlicheWerteHaben != null))
                    {
                        // Other account types sum each month on its own, and the year value is the
                        // sum. As above, an empty YearValues is cached when Soll or Haben is missing.
                        // The length follows the Soll date range, or the longer Soll or Haben values.
                        var salden = new decimal?[Math.Max(GetPeriodenAnzahl(MonatlicheWerteSoll.StartDate, MonatlicheWerteSoll.EndDate),
                            Math.Max(MonatlicheWerteSoll.MonthlyValues?.Length ?? 0, MonatlicheWerteHaben.MonthlyValues?.Length ?? 0))];
                        if (MonatlicheWerteSoll.MonthlyValues != null)
                        {
                            for (int i = 0; i < MonatlicheWerteSoll.MonthlyValues.Count(); i++)
                            {
                                salden[i] = MonatlicheWerteSoll.MonthlyValues[i] ?? 0;
                                _monatlicheSalden.StartDate = MonatlicheWerteSoll.StartDate;
                                _monatlicheSalden.EndDate = MonatlicheWerteSoll.EndDate;
                            }
                        }
                        if (MonatlicheWerteHaben.MonthlyValues != null)
                        {
                            for (int i = 0; i < MonatlicheWerteHaben.MonthlyValues.Count(); i++)
                            {
                                // A missing Soll or Haben month counts as 0.
                                salden[i] = (salden[i] ?? 0) + (MonatlicheWerteHaben.MonthlyValues[i] ?? 0);
                            }
                            // The Haben range, if set, overrides the Soll range.
                            _monatlicheSalden.StartDate = MonatlicheWerteHaben.StartDate;
                            _monatlicheSalden.EndDate = MonatlicheWerteHaben.EndDate;
                        }


                        _monatlicheSalden.MonthlyValues = salden;
                        _monatlicheSalden.Intervall = 1;

                        _monatlicheSalden.VerwendeteJahreswertBerechnungsmethode = YearValues.JahreswertBerechnung.Summiert;
                    }
                    _needUpdate = false;
                }
                return _monatlicheSalden;
            }
        }

        /// <summary>
        /// Entspricht MonatlicheSalden.YearValue
        /// </summary>
        [XmlIgnore]
        public decimal Eb => MonatlicheSalden.YearValue ?? 0;

        /// <summary>
        /// Erstellen einer Kopie des Objektes
        /// </summary>
        /// <returns>Kopie des Objektes</returns>
        public object Clone()
        {
            // The shallow copy shares the cached salden and FortschreibungEigenschaften; only Soll
            // and Haben are deep-copied, and both must not be null.
            KontoData kopie = (KontoData)this.MemberwiseClone();
            kopie.MonatlicheWerteHaben = (YearValues)MonatlicheWerteHaben.Clone();
            kopie.MonatlicheWerteSoll = (YearValues)MonatlicheWerteSoll.Clone();
            return kopie;
        }

        /// <summary>
        /// Liefert die Anzahl der Monate, die zwischen zwei Zeitpunkten liegen
        /// </summary>
        /// <param name="start">Startdatum</param>
        /// <param name="end">Enddatum</param>
        /// <returns>Anzahl Monate</returns>
        private static int GetPeriodenAnzahl(DateTime start, DateTime end)
        {
            // Counts the month steps from start while still before end, for example Jan 1 to Dec
            // 31 gives 12. end <= start gives 0.
            var zeitpunkt = start;
            var anzahl = 0;
            while (zeitpunkt < end)
            {
                anzahl++;
                zeitpunkt = zeitpunkt.AddMonths(1);
            }
            return anzahl;
        }

        public override string ToString()
        {
            string displayName;
            // KurzBezeichnung is used unless it is exactly "". null also takes the KurzBezeichnung
            // branch. The number is padded to 4 digits.
            if (KurzBezeichnung != null && KurzBezeichnung.Equals(""))
            {
                displayName = string.Format(" {0:0000} | {1}", Kontonummer, Bezeichnung);
            }
            else
            {
                displayName = string.Format(" {0:0000} | {1}", Kontonummer, KurzBezeichnung);
            }
            return displayName;
        }
    }
}
