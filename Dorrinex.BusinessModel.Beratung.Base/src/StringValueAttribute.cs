using System;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// StringValueAttribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class StringValueAttribute : Attribute
    {

        /// <summary>
        /// Konstuktor
        /// </summary>
        /// <param name="val"></param>
        /// <param name="desc"></param>
        public StringValueAttribute(int val, string desc)
        {
            // AllowMultiple is false, so the lookups that read attributes[0] see the single
            // instance.
            Value = val;
            Description = desc;
        }

        /// <summary>
        /// Value
        /// </summary>
        public int Value { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }
    }
}
