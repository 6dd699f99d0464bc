using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.PosRoi.DTO.Legacy;

[DataContract]
[Obsolete("Replaced by PELVARA.PosRoi.DTO.JourneyDatagram")]
public class VehicleOnMapDatagram
{
	/// <summary>
	/// ISO 8601 timestamp (UTC)
	/// </summary>
	[DataMember(Name = "timestamp")]
	[JsonPropertyName("timestamp")]
	public string Timestamp { get; set; }

	/// <summary>
	/// Journey ID (numeric)
	/// </summary>
	[DataMember(Name = "journey")]
	[JsonPropertyName("journey")]
	public long Journey { get; set; }

	/// <summary>
	/// Vehicle speed
	/// </summary>
	[DataMember(Name = "speed")]
	[JsonPropertyName("speed")]
	public int? Speed { get; set; }

	/// <summary>
	/// Vehicle heading
	/// </summary>
	[DataMember(Name = "heading")]
	[JsonPropertyName("heading")]
	public int? Heading { get; set; }

	/// <summary>
	/// Easting value of the vehicle position
	/// </summary>
	[DataMember(Name = "easting")]
	[JsonPropertyName("easting")]
	public string Easting { get; set; }

	/// <summary>
	/// Northing value of the vehicle position
	/// </summary>
	[DataMember(Name = "northing")]
	[JsonPropertyName("northing")]
	public string Northing { get; set; }

	/// <summary>
	/// Builds the legacy map message from a JourneyDatagram, so old consumers keep getting the same
	/// field names.
	/// </summary>
	public static explicit operator VehicleOnMapDatagram(JourneyDatagram datagram)
	{
		var retval = new VehicleOnMapDatagram();
		// The timestamp is first converted to UTC, so the literal Z suffix is correct. Fractional
		// seconds are dropped, giving a result such as HH:mm:ss followed by Z.
		retval.Timestamp = datagram.Timestamp.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
		retval.Journey = datagram.Journey;
		retval.Speed = datagram.Speed;
		retval.Heading = datagram.Heading;
		// Coordinates are sent as strings in this older contract, using the default ToString of
		// the source values.
		retval.Easting = datagram.Easting.ToString();
		retval.Northing = datagram.Northing.ToString();
		return retval;
	}
}
