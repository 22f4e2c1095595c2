using System;

namespace Dorrinex.BusinessModel.Beratung.Base.Common
{
    /// <summary>
    /// Ordnet einem Enum-Feld einen Wert, eine Beschreibung und optionale Gruppen zu
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class StringValueGroupsAttribute : Attribute
    {
        /// <summary>
        /// Groups stays null with this overload, so readers of Groups must handle null.
        /// </summary>
        public StringValueGroupsAttribute(int value, string description)
        {
            Init(value, description, null);
        }

        public StringValueGroupsAttribute(int value, string description, string[] groups)
        {
            Init(value, description, groups);
        }

        /// <summary>
        /// Zugeordneter Wert
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Beschreibung
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Zugehörige Gruppen
        /// </summary>
        public string[] Groups { get; set; }

        /// <summary>
        /// Both constructors run through here so the two overloads set the same three properties.
        /// </summary>
        private void Init(int value, string description, string[] groups)
        {
            Value = value;
            Description = description;
            Groups = groups;
        }
    }
}
