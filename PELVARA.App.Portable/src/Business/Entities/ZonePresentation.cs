/*
 * App-side zone model that maps to and from JSON using camelCase property names. It can be
 * produced from the backend ZonePresentationV2 DTO by an explicit cast.
 */
using System.Text.Json.Serialization;

namespace PELVARA.App.Portable.Business.Entities;

public class ZonePresentation
{
    [JsonPropertyName("zoneId")]
    public int ZoneId { get; set; }

    [JsonPropertyName("zoneName")]
    public string? ZoneName { get; set; }

    [JsonPropertyName("zoneCode")]
    public string? ZoneCode { get; set; }

    [JsonPropertyName("visualProfile")]
    public int VisualProfile { get; set; }

    /// <summary>
    /// A field-for-field copy: id, name, code and visual profile carry over with no conversion.
    /// </summary>
    public static explicit operator ZonePresentation(Bob.DTO.Zones.ZonePresentationV2 ticket)
    {
        var result = new ZonePresentation
        {
            ZoneId = ticket.ZoneId,
            ZoneName = ticket.ZoneName,
            ZoneCode = ticket.ZoneCode,
            VisualProfile = ticket.VisualProfile
        };
        return result;
    }
}
