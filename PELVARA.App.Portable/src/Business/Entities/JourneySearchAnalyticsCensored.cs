/*
 * Carries a journey search's endpoints as name and id, plus the date-time, direction and traffic
 * types as a single string. It holds no coordinates.
 */
using System;
using System.Net.Http.Json;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.Business.Entities
{
	public class JourneySearchAnalyticsCensored
	{
		public string FromName { get; set; }
		public int FromId { get; set; }
		public string ToName { get; set; }
		public int ToId { get; set; }
		public DateTime JourneyDateTime { get; set; }
		public Direction Direction { get; set; }
		public string TrafficTypes { get; set; }
	}
}
