/*
 * A latitude and longitude pair with its registration time. It carries no SQLite attributes.
 */
using System;
using SQLite;

namespace PELVARA.App.Portable.Business.Entities
{
	public class Location
	{
		public DateTime Registered { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}
}
