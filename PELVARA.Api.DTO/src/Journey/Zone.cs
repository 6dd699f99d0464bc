using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.Journey;

/// <summary>
/// A price zone, as listed by the deprecated ticket types and zone requests.
/// </summary>
[DataContract]
public class Zone
{
}

/// <summary>
/// A structured price zone, sent alongside a journey's PriceZoneList string.
/// </summary>
[DataContract]
public class ZoneV2
{
}
