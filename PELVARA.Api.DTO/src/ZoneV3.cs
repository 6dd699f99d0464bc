using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

/// <summary>
/// Zone value keyed by Network and Code; Name is display only and never takes part in equality.
/// </summary>
[DataContract]
public struct ZoneV3 : IEquatable<ZoneV3>
{
    public ZoneV3(string network, string code, string name)
    {
        Network = network;
        Code = code;
        Name = name;
    }
    public ZoneV3(string network, string code)
    {
        Network = network;
        Code = code;
        // The display name is built from the other two values, so network "PELVARA" with code "3"
        // gives "PELVARA zon 3".
        Name = network + " zon " + code;
    }

    /// <summary>
    /// Nätverk som zonen tillhör. Används i kombination med zonnumret för zonens unika ID.
    /// </summary>
    [DataMember(Name = "network")]
    [JsonPropertyName("network")]
    [JsonInclude]
    public string Network { get; set; }

    /// <summary>
    /// Zonnumrets textrepresentation.
    /// </summary>
    [DataMember(Name = "code")]
    [JsonPropertyName("code")]
    [JsonInclude]
    public string Code { get; set; }

    /// <summary>
    /// Displaynamn. Används ej i urval.
    /// </summary>
    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    [JsonInclude]
    public string Name { get; set; }

    /// <summary>
    /// Kollar om den aktuella zonen är lika med en annan zon.
    /// </summary>
    /// <param name="other">Aktuell zon</param>
    /// <returns>Om zonerna är lika</returns>
    public readonly bool Equals(ZoneV3 other)
    {
        // The comparison ignores case and leaves out Name, so "PELVARA"/"3a" equals "ul"/"3A".
        // Network and Code must both be non-null on both sides, or ToLower throws.
        return Network.ToLower().Equals(other.Network.ToLower()) && Code.ToLower().Equals(other.Code.ToLower());
    }

    /// <summary>
    /// Zonens namn.
    /// </summary>
    /// <returns>Returnerar zonens display-namn</returns>
    public readonly override string ToString()
    {
        return Name;
    }

    /// <summary>
    /// Skapa en unik hashkod för nätverksspecifikt zonnummer.
    /// </summary>
    /// <returns>Unik hashkod</returns>
    public readonly override int GetHashCode()
    {
        // The hash is built from the same lowered values as Equals, so zones that differ only in
        // case share a hash.
        return HashCode.Combine(Network.ToLower(), Code.ToLower());
    }
}
