/*
 * Represents a fiscal year as a begin date and an end date with a generated Id. Equality looks at
 * the calendar dates of both ends, while ordering looks at Beginn alone.
 */
using System;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Basisdaten für Wirtschaftsjahr
    /// </summary>
    [Serializable()]
    public class WirtschaftsJahrBase : IComparable, IEquatable<WirtschaftsJahrBase>, ICloneable
    {
        /// <summary>
        /// Eindeutige Id
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Id { get; set; }
        
        /// <summary>
        /// Anfang
        /// </summary>
        public DateTime Beginn { get; set; }

        /// <summary>
        /// Bis
        /// </summary>
        public DateTime Ende { get; set; }

        public WirtschaftsJahrBase()
        {
            Id = Guid.NewGuid().ToString();
        }

        public override string ToString()
        {
            // Each format item starts with a space, which appears in the output before each date.
            return string.Format("{0: dd.MM.yyyy} - {1: dd.MM.yyyy}", Beginn, Ende);
        }

        public object Clone()
        {
            return new WirtschaftsJahrBase
            {
                Id = Id,
                Beginn = Beginn,
                Ende = Ende
            };
        }

        public bool Equals(WirtschaftsJahrBase other)
        {
            // Only the date parts count, so time of day and Id are ignored.
            if (Beginn.Date != other.Beginn.Date)
                return false;

            if (Ende.Date != other.Ende.Date)
                return false;

            return true;
        }

        public int CompareTo(object obj)
        {
            var result = 0;

            var other = (WirtschaftsJahrBase)obj;
            // When this year begins earlier than the other, the result is 1, so a sort that uses
            // this comparison puts later years first.
            if (other.Beginn > Beginn) result = 1;
            else if (other.Beginn < Beginn) result = -1;

            return result;
        }

        public WirtschaftsJahrBase AddYear(int years)
        {
            // The shifted copy gets a new Id from the constructor, unlike Clone, which keeps the
            // Id.
            return new WirtschaftsJahrBase
            {
                Beginn = Beginn.AddYears(years),
                Ende = Ende.AddYears(years)
            };
        }
    }
}
