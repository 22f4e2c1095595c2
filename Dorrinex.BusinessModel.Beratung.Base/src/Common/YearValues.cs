using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Dorrinex.BusinessModel.Beratung.Base.FiBu;

namespace Dorrinex.BusinessModel.Beratung.Base.Common
{
    /// <summary>
    /// Container für aufsammeln aus Planwerten (Zeit, Werte c.p.)
    /// </summary>
    [Serializable]
    public class YearValues : ICloneable
    {
        private DateTime _endDate;
        private DateTime _startDate;
        private JahreswertBerechnung _verwendeteJahreswertBerechnungsmethode;

        public YearValues()
        {
            Id = Guid.NewGuid().ToString();
            _endDate = new DateTime();
            _startDate = new DateTime();
            // An Intervall of 1 means one value per month; GetTitle and GetvalueIndex divide and
            // step by it.
            Intervall = 1; // Defaultmäßig Monatsweise
            // Twelve slots are fixed here, but GenerateYearValue swaps in the caller's array,
            // which may have any length.
            MonthlyValues = new decimal?[12];
            MonthlyValuesRaw = new decimal?[12];
        }
        /// <summary>
        /// Berechnungsmethode für die Aggregierung des Jahreswertes bzgl. der Monatsweisen werte.
        /// </summary>
        public enum JahreswertBerechnung
        {
            /// <summary>
            /// Werte werden aufsummiert
            /// </summary>
            Summiert=0,
            /// <summary>
            /// Es wird der letzte Wert gewählt
            /// </summary>
            LetzterWert
        }
        /// <summary>
        /// Id um bei Endlosschleifen Abbruch zu ermöglichen (einfachster Weg)
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Jahr
        /// Default theortisch zwei Jahre denkbar 2022/2023
        /// wenn ein zweiter Anwendungfall unmöglich nach eins ändern.
        /// </summary>
        [XmlIgnore]
        public string Year 
        {
            get
            {
                // A period that crosses a year boundary shows as "2022/2023"; otherwise only the
                // start year is returned.
                if (!_startDate.Year.Equals(_endDate.Year))
                {
                    return string.Format("{0}/{1}", _startDate.Year, _endDate.Year);
                }

                return _startDate.Year.ToString();
            }
        }
        /// <summary>
        /// Art der Berechnungsmethode
        /// Description:(Was ist der Wert von allen vorhandenen Balken)
        /// </summary>
        [XmlIgnore]
        public JahreswertBerechnung VerwendeteJahreswertBerechnungsmethode
        {
            get => _verwendeteJahreswertBerechnungsmethode;
            set => _verwendeteJahreswertBerechnungsmethode = value;
        }
        /// <summary>
        /// Konvertierung da Enum für Deserialize nicht direkt möglich (default: Summiert)
        /// </summary>
        public string VerwendeteJahreswertBerechnungsmethodeString 
        {
            // The enum is marked XmlIgnore and goes through XML as this string instead.
            get => _verwendeteJahreswertBerechnungsmethode.ToString();
            set
            {
                // An unknown or null string leaves the field at default(JahreswertBerechnung),
                // which is Summiert, because TryParse writes the default on failure.
                Enum.TryParse(value, out _verwendeteJahreswertBerechnungsmethode);
            }
        }
        /// <summary>
        /// Gibt den aggregierten Jahreswert anhand des Berechnungstyps zurück.
        /// <seealso cref="VerwendeteJahreswertBerechnungsmethode"/>
        /// </summary>
        [XmlIgnore]
        public decimal? YearValue 
        {
            get
            {
                // This fallback of 0 is returned only for an enum number outside the two cases.
                decimal? yearValue = 0m;
                switch (VerwendeteJahreswertBerechnungsmethode)
                {
                    case JahreswertBerechnung.Summiert:
                        // Sum on decimal? skips nulls and returns 0 for an all-null array, e.g.
                        // {10, null, 5} gives 15.
                        yearValue = MonthlyValues.Sum();
                        break;
                    case JahreswertBerechnung.LetzterWert:
                        // This takes the last array slot even when it is null, so a year with
                        // unfilled trailing months yields null, not the last filled value. An
                        // empty array throws here.
                        yearValue = MonthlyValues.Last();
                        break;
                }
                return yearValue;
            }
        }

        /// <summary>
        /// Anfang der einzelnen Zeitwerte
        /// </summary>
        public DateTime StartDate
        {
            get => _startDate;
            set => _startDate = value;
        }
       
        /// <summary>
        /// Ende der einzelnen Zeitwerte
        /// </summary>
        public DateTime EndDate
        {
            get => _endDate;
            set => _endDate = value;
        }
        /// <summary>
        /// Zyklus der gesetzten Zeitwerte (StartDatum bis EndeDatum)
        /// </summary>
        public int Intervall { get; set; }
        /// <summary>
        /// Goldener Wert (im lte Planungstab) - an dieser Stelle immer ein Monat
        /// </summary>

        public decimal?[] MonthlyValues { get; set; }

        
        /// <summary>
        /// Rohdaten Monatswerte brutto - Bilanz auf die man sich bezieht
        /// </summary>
        [XmlIgnore]
        public decimal?[] MonthlyValuesRaw { get; set; }
        /// <summary>
        /// Kopier-Helper
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The arrays are copied so the clone can be changed without touching the source. Id is
            // not copied, so the clone gets a fresh Guid. A null MonthlyValues or MonthlyValuesRaw
            // throws here.
            return new YearValues
            {
                StartDate = StartDate,
                EndDate = EndDate,
                Intervall = Intervall,
                MonthlyValues = (decimal?[]) MonthlyValues.Clone(),
                MonthlyValuesRaw = (decimal?[]) MonthlyValuesRaw.Clone(),
                VerwendeteJahreswertBerechnungsmethode = VerwendeteJahreswertBerechnungsmethode,

            };
        }
        /// <summary>
        /// Jahreswert ohne Zeitraum erzeugen
        /// </summary>
        /// <param name="startdate"></param>
        /// <param name="endDate"></param>
        /// <param name="monatsWerte"></param>
        /// <returns></returns>
        public static YearValues GenerateYearValue(DateTime startdate, DateTime endDate, decimal?[] monatsWerte)
        {
            // The caller's array is stored as is, not copied. MonthlyValuesRaw keeps the 12 empty
            // slots from the constructor.
            return new YearValues
            {
                MonthlyValues = monatsWerte,
                StartDate = startdate,
                EndDate = endDate,
            };
        }
        /// <summary>
        /// Jahreswert ohne Zeitraum erzeugen
        /// </summary>
        /// <param name="startdate"></param>
        /// <param name="endDate"></param>
        /// <param name="monatsWerte"></param>
        /// <param name="jahreswertBerechnung"></param>
        /// <returns></returns>
        public static YearValues GenerateYearValue(DateTime startdate, DateTime endDate, decimal?[] monatsWerte, JahreswertBerechnung jahreswertBerechnung)
        {
            var output=  GenerateYearValue(startdate, endDate, monatsWerte);
            output.VerwendeteJahreswertBerechnungsmethode = jahreswertBerechnung;
            return output;
        }
        /// <summary>
        /// Gibt das Axenbeschreibung anhand des Datums und des Zyklus
        /// </summary>
        /// <returns></returns>
        public virtual List<string> GetTitle()
        {
            var tempMark = _startDate;
            var output = new List<string>();
            // Both ends count. With start Jan 1, end Dec 1 and Intervall 3, this yields January,
            // April, July, October.
            while (tempMark <= _endDate)
            {
                // Month names follow the current thread culture.
                output.Add(string.Format("{0:MMMM}", tempMark));
                // A non-positive Intervall is treated as 1 here, so the loop always advances and
                // ends.
                tempMark = tempMark.AddMonths(Intervall > 0 ? Intervall : 1);
            }

            return output;
        }
        /// <summary>
        /// Gibt den Wert für ein gegebenes Datum zurück
        /// </summary>
        /// <param name="datum"></param>
        /// <returns></returns>
        public decimal GetValueByDate(DateTime datum)
        {
            // Dates outside StartDate..EndDate, unmatched months and null slots all come back as
            // 0, so a caller cannot tell them apart from a real zero. The index is computed twice.
            var bereinigterWert = StartDate <= datum && EndDate >= datum
                ? (GetvalueIndex(StartDate, datum, Intervall) == -1
                    ? null
                    : MonthlyValues[GetvalueIndex(StartDate, datum, Intervall)])
                : null;
            return bereinigterWert ?? 0m;
        }
        /// <summary>
        /// Prueft anhand von zyklusberechnung, ob das gesuchte Element innerhalb eines Datum vorhanden ist
        /// </summary>
        /// <param name="startDatum"></param>
        /// <param name="searchDatum"></param>
        /// <param name="zyklus"></param>
        /// <returns></returns>
        static int GetvalueIndex(DateTime startDatum, DateTime searchDatum, int zyklus)
        {
            // A zero or negative cycle always maps to the first slot.
            if (zyklus <= 0)
                return 0; // just one Value(situation)
            // A month in a later year counts on after December of the start year, so cross-year
            // periods (e.g. July to June) find their later months.
            var searchMonth = searchDatum.Month + (searchDatum.Year - startDatum.Year) * 12;
            if (searchDatum < startDatum)
                return -1; // how should this be possible?
            // This is reached only when searchDatum is not before startDatum, so an equal month
            // means offset 0.
            if (searchMonth == startDatum.Month)
                return 0; // nice

            var startDatumMonth = startDatum.Month;
            // A month belongs to the cycle when it has the same remainder as the start month.
            // Example: start May, cycle 3: 5 % 3 = 2, so August (8 % 3 = 2) gives index (8 - 5) /
            // 3 = 1.
            var restzyklus = startDatumMonth % zyklus; // e.g. 5 % 3
            if (searchMonth % zyklus == restzyklus) // searchDatum.Month 7 % 3 = 1 
                return (searchMonth - startDatum.Month) / zyklus;
            return -1;
        }
    }
}
