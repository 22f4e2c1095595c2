using System;
using System.Reflection;
using System.Collections.Generic;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// EnumVerwaltung
    /// </summary>
    public static class EnumVerwaltung
    {
        /// <summary>
        /// Liefert eine List mit EnumAttributeClass
        /// </summary>
        /// <param name="enumType"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<EnumAttributeClass> GetList(Type enumType)
        {
            // Builds one display entry per defined value, in the order Enum.GetValues returns
            // them, which is sorted by underlying value.
            var enumValues = new List<EnumAttributeClass>();
            foreach (var value in Enum.GetValues(enumType))
            {
                enumValues.Add(new EnumAttributeClass((value as Enum)));
            }
            return enumValues;
        }

        /// <summary>
        /// Beschreibung eines Enum-Eintrags
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetDescription(Enum value)
        {
            // Uses StringValueGroupsAttribute, unlike EnumAttributeClass, which uses
            // DescriptionAttribute. A value without the attribute gives an empty string.
            var attributes = (value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(Common.StringValueGroupsAttribute), false)) as Common.StringValueGroupsAttribute[];
            if (attributes == null || attributes.Length == 0)
                return string.Empty;

            return attributes[0].Description;
        }

        /// <summary>
        /// Return the enum entry with the correct description
        /// </summary>
        /// <param name="enumType"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public static object GetEnumEntryByDescription(Type enumType, string description)
        {
            object enumEntry = null;
            // GetFields also returns the instance field value__, which carries no
            // StringValueGroupsAttribute and is skipped as a result.
            var fieldInfoArray = enumType.GetFields();

            foreach (var fi in fieldInfoArray)
            {
                var attributes = fi.GetCustomAttributes(typeof(Common.StringValueGroupsAttribute), false) as Common.StringValueGroupsAttribute[];
                // The match ignores case through ToUpper on both sides. A null description throws.
                // The first match wins.
                if ((attributes != null) && (attributes.Length > 0) && attributes[0].Description.ToUpper() == description.ToUpper())
                {
                    enumEntry = fi.GetValue(attributes);
                    break;
                }
            }

            // null when no entry has a matching description.
            return enumEntry;
        }

    }
}
