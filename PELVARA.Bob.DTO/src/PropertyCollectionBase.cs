/*
 * Base for types whose settings travel as a string-to-string dictionary, with two virtual lookups
 * that fall back to a default instead of throwing. The untyped lookup returns the stored string as
 * is. The generic lookup converts that string to T with Convert.ChangeType.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO
{
    [DataContract]
    public abstract class PropertyCollectionBase
    {
        [DataMember(Name = "propertyDictionary")]
        [JsonPropertyName("propertyDictionary")]
        public IDictionary<string, string> PropertyDictionary { get; set; }

        /// <summary>
        /// A null dictionary or a missing key returns defaultValue.
        /// </summary>
        public virtual string GetValue(string propertyName, string defaultValue = null)
        {
            if (PropertyDictionary == null)
            {
                return defaultValue;
            }
            if (!PropertyDictionary.ContainsKey(propertyName))
            {
                return defaultValue;
            }
            // A key that is present with a null value returns null, not defaultValue.
            return PropertyDictionary[propertyName];
        }

        /// <summary>
        /// A null dictionary or a missing key returns defaultValue.
        /// </summary>
        public virtual T GetValue<T>(string propertyName, T defaultValue)
        {
            if (PropertyDictionary == null)
            {
                return defaultValue;
            }
            if (!PropertyDictionary.ContainsKey(propertyName))
            {
                return defaultValue;
            }
            // A stored value that does not parse as T, for example "abc" for int, makes
            // Convert.ChangeType throw rather than return the default. Parsing uses the current
            // culture.
            return (T)Convert.ChangeType(PropertyDictionary[propertyName], typeof(T));
        }
    }
}
