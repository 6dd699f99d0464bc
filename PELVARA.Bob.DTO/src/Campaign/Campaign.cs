/*
 * Campaign record exchanged in campaign requests and responses, serialized under the same
 * camelCase names by DataContract and System.Text.Json.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	[DataContract]
	public class Campaign
	{
		[DataMember(Name = "id")]
		[JsonPropertyName("id")]
		public int Id { get; set; }

		[DataMember(Name = "name")]
		[JsonPropertyName("name")]
		public string Name { get; set; }

		/// <summary>
		/// Nullable, so a campaign may have no ticket company; StartDate and EndDate may likewise
		/// be null.
		/// </summary>
		[DataMember(Name = "ticketCompanyId")]
		[JsonPropertyName("ticketCompanyId")]
		public int? TicketCompanyId { get; set; }

		[DataMember(Name = "startDate")]
		[JsonPropertyName("startDate")]
		public DateTime? StartDate { get; set; }

		[DataMember(Name = "endDate")]
		[JsonPropertyName("endDate")]
		public DateTime? EndDate { get; set; }

		[DataMember(Name = "active")]
		[JsonPropertyName("active")]
		public bool Active { get; set; }
	}
}
