using System;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Klasse, zum Verwalten von Enumerationen mit ihren Bezeichnungen
    /// </summary>
    public class EnumAttributeClass
    {
        /// <summary>
        /// Holds the enum value in boxed form so that enums of any type can be shown in the same
        /// list.
        /// </summary>
        private readonly Enum _value;

        public Enum Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Konstuktor
        /// </summary>
        /// <param name="value"></param>
        public EnumAttributeClass(Enum value)
        {
            _value = value;
        }

        /// <summary>
        /// Liefert den Description-Wert
        /// Dient der Anzeige in ComboBoxen
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return GetDescription();
        }

        /// <summary>
        /// Liefert den Enum-Wert als generischen Wert
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetValue<T>()
        {
            // Convert.ChangeType converts through IConvertible, so T can be the underlying integer
            // type, for example int.
            return (T)Convert.ChangeType(_value, typeof(T));
        }

        /// <summary>
        /// Liefert die Description des Enumeration-Wertes
        /// </summary>
        /// <returns></returns>
        private string GetDescription()
        {
            // Reads the DescriptionAttribute, not the StringValueAttribute. A value with no named
            // field, such as a combined flags value, makes GetField return null and throws here.
            var attributes = _value.GetType().GetField(_value.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false) as System.ComponentModel.DescriptionAttribute[];
            if ((attributes != null) && (attributes.Length > 0))
            {
                return attributes[0].Description;
            }
            
            // Without a DescriptionAttribute the member name is shown.
            return _value.ToString();
        }
    }
}
