using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	/// <summary>
	/// Null id reads as a new campaign, a value as an update.
	/// </summary>
	[DataContract]
	public class SaveCampaignRequest
	{
		///
		/// Summary:
		/// Unique identifier for Campaign.
		///
		[DataMember(Name = "id")]
		[JsonPropertyName("id")]
		public int? Id { get; set; }

		///
		/// Summary:
		/// Unique identifier for Ticket Company.
		///
		[DataMember(Name = "ticketCompanyId")]
		[JsonPropertyName("ticketCompanyId")]
		public int? TicketCompanyId { get; set; }

		///
		/// Summary:
		/// Name of Campaign.
		///
		[DataMember(Name = "name")]
		[JsonPropertyName("name")]
		public string Name { get; set; }

		///
		/// Summary:
		/// Campaign start date.
		///
		[DataMember(Name = "startDate")]
		[JsonPropertyName("startDate")]
		public DateTime? StartDate { get; set; }

		///
		/// Summary:
		/// Campaign end date.
		///
		[DataMember(Name = "endDate")]
		[JsonPropertyName("endDate")]
		public DateTime? EndDate { get; set; }

		///
		/// Summary:
		/// Campaign active.
		///
		[DataMember(Name = "active")]
		[JsonPropertyName("active")]
		public bool Active { get; set; }
	}
}
