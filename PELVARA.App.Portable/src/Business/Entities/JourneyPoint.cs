/*
 * Describes a place a journey can start or end at. It is built through factory methods for the
 * user's own position, a map coordinate or a numbered stop, or by casting a journey API
 * StopPointV3. Equality depends on the kind: any two MyPosition points match, map points match on
 * exact coordinates, and every other kind matches on Id alone.
 */
using System;
using Newtonsoft.Json;

namespace PELVARA.App.Portable.Business.Entities
{
	public class JourneyPoint: IEquatable<JourneyPoint>
	{
		/// <summary>
		/// Name starts empty rather than null, and Type keeps its enum default.
		/// </summary>
		public JourneyPoint()
		{
			Name = string.Empty;
			Id = 0;
		}


		public string Name { get; set; }
		public int Id { get; set; }
		public JourneyPointType Type { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }

		public bool Equals(JourneyPoint other)
		{
			if(other is null)
			{
				return false;
			}

			if(! Type.Equals(other.Type))
			{
				return false;
			}

			if(Type == JourneyPointType.MyPosition)
			{
				// Always set to "FROM HERE", no need for further comparison
				return true;
			}

			if(Type == JourneyPointType.MapCoordinates)
			{
				// Coordinates must be equal to the last bit, so points that differ in the smallest
				// decimal are treated as different.
				if(Latitude.Equals(other.Latitude) && Longitude.Equals(other.Longitude))
				{
					return true;
				}

				return false;
			}

			// Other kinds compare by Id only, so two points with Id 7 but different names or
			// coordinates are equal.
			if(! Id.Equals(other.Id))
			{
				return false;
			}

			return true;
		}

		public static JourneyPoint MyPosition()
		{
			return new JourneyPoint { Name = Strings.fromHere, Type = JourneyPointType.MyPosition };
		}

		public static JourneyPoint StopPoint(int id, string name, JourneyPointType pointType)
		{
			// Coordinates are set to 0, 0 when the caller has none.
			return StopPoint(id, name, pointType, 0, 0);
		}

		public static JourneyPoint StopPoint(int id, string name, JourneyPointType pointType, double latitude, double longitude)
		{
			return new JourneyPoint { Id = id, Name = name, Type = pointType, Latitude = latitude, Longitude = longitude };
		}

		/// <summary>
		/// Map-coordinate stop points drop the API Id and Name and take the localized map label.
		/// Other types are cast by numeric value, so the two enums must share values.
		/// </summary>
		public static explicit operator JourneyPoint(PELVARA.Api.DTO.Journey.StopPointV3 stopPoint)
		{
			return stopPoint.Type == PELVARA.Api.DTO.Journey.StopPointType.MapCoordinates 
				? MapCoordinate(stopPoint.Coordinate.Latitude, stopPoint.Coordinate.Longitude)
				: StopPoint(stopPoint.Id, stopPoint.Name, (JourneyPointType) stopPoint.Type, stopPoint.Coordinate.Latitude, stopPoint.Coordinate.Longitude);
		}

		public static JourneyPoint MapCoordinate(double latitude, double longitude)
		{
			return new JourneyPoint { Name = Strings.locationOnMap, Latitude = latitude, Longitude = longitude, Type = JourneyPointType.MapCoordinates };
		}
	}
}
