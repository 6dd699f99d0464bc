using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	/// <summary>
	/// Wire names here are lower case, startdate and enddate, unlike Campaign and
	/// GetCampaignClaimsRequest.
	/// </summary>
	[DataContract]
	public class CampaignClaim
	{
		///
		/// Summary:
		/// Unique identifier for campaignClaim.
		///
		[DataMember(Name = "id")]
		[JsonPropertyName("id")]
		public int Id { get; set; }

		///
		/// Summary:
		/// The phone number.
		///
		[DataMember(Name = "phoneNumber")]
		[JsonPropertyName("phoneNumber")]
		public string PhoneNumber { get; set; }

		///
		/// Summary:
		/// Unique identifier for campaign.
		///
		[DataMember(Name = "campaignId")]
		[JsonPropertyName("campaignId")]
		public int CampaignId { get; set; }

		///
		/// Summary:
		/// CampaignClaim start date.
		///
		[DataMember(Name = "startdate")]
		[JsonPropertyName("startdate")]
		public DateTime? StartDate { get; set; }

		///
		/// Summary:
		/// CampaignClaim end date.
		///
		[DataMember(Name = "enddate")]
		[JsonPropertyName("enddate")]
		public DateTime? EndDate { get; set; }

		///
		/// Summary:
		/// CampaignClaim created date.
		///
		[DataMember(Name = "created")]
		[JsonPropertyName("created")]
		public DateTime Created { get; set; }

		///
		/// Summary:
		/// CampaignClaim updated date.
		///
		[DataMember(Name = "updated")]
		[JsonPropertyName("updated")]
		public DateTime Updated { get; set; }

		///
		/// Summary:
		/// CampaignClaim ticket issued. Project owned ticket has been issued to phone number.
		///
		[DataMember(Name = "ticketissued")]
		[JsonPropertyName("ticketissued")]
		public bool TicketIssued { get; set; }
	}
}
