/*
 * SQLite row for a previously used journey point, stamped with Created. Id is the primary key, so
 * each Id maps to one row.
 */
using System;
using SQLite;

namespace PELVARA.App.Portable.Business.Entities
{
	public class JourneyPointHistory
	{
		[PrimaryKey]
		public int Id { get; set; }
		public string Name { get; set; }
		public JourneyPointType Type { get; set; }
		public double Longitude { get; set; }
		public double Latitude { get; set; }
		public DateTime Created { get; set; }
	}	
}
