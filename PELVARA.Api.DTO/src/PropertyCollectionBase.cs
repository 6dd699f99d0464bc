/*
 * Base for types that keep string properties in a dictionary, with lookups that fall back to a
 * caller-given default when a key is absent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[DataContract]
public abstract class PropertyCollectionBase
{
    [DataMember]
    [JsonPropertyName("PropertyDictionary")]
    public IDictionary<string, string> PropertyDictionary { get; set; }

    public virtual string? GetValue(string propertyname, string? defaultvalue = null)
    {
        // PropertyDictionary must be non-null before any lookup, since it is dereferenced without
        // a check.
        if (!PropertyDictionary.ContainsKey(propertyname))
        {
            return defaultvalue;
        }

        return PropertyDictionary[propertyname];
    }

    public virtual T? GetTypedValue<T>(string propertyname, T? defaultvalue)
    {
        if (!PropertyDictionary.ContainsKey(propertyname))
        {
            return defaultvalue;
        }

        // Converts with Convert.ChangeType. A stored "42" with T as int yields 42, while "abc"
        // throws FormatException rather than returning the default.
        return (T)Convert.ChangeType(PropertyDictionary[propertyname], typeof(T));
    }
}
