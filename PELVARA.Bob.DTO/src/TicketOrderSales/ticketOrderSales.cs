/*
 * Daily sales totals, passed as lists of day and sum pairs and built from database rows by
 * TicketOrderSalesDay.Create.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Data;

namespace PELVARA.Bob.DTO.TicketOrderSales
{
	[DataContract]
	public class GetTicketOrderSalesRequest
	{
		[DataMember(Name = "days"), System.Text.Json.Serialization.JsonPropertyName("days")]
		public List<TicketOrderSalesDay> Days { get; set; }

	}

	[DataContract]
	public class GetTicketOrderSalesResponse
	{
		[DataMember(Name = "days"), System.Text.Json.Serialization.JsonPropertyName("days")]
		public List<TicketOrderSalesDay> Days { get; set; }
	}

	[DataContract]
	public class TicketOrderSalesDay
	{
		[DataMember(Name = "day"), System.Text.Json.Serialization.JsonPropertyName("day")]
		public DateTime Day { get; set; }
		[DataMember(Name = "sum"), System.Text.Json.Serialization.JsonPropertyName("sum")]
		public int Sum { get; set; }

		public static TicketOrderSalesDay Create(IDataReader record)
		{
			// Columns are read by name. A DBNull in "day" fails the DateTime cast below.
			var o1 = record["day"];
			var o2 = record["sum"];
			// Sum goes through ToString and int.Parse, so any integer-valued column type works: a
			// long 1500 gives 1500. Null or DBNull gives 0.
			var r = new TicketOrderSalesDay()
			{
				Day = (DateTime)o1,
				Sum = o2 != null && o2 != DBNull.Value ? int.Parse(o2.ToString()) : 0
			};
			return r;
		}
	}
}
