/*
 * Response carrying a list of Campaign records, serialized under the name campaigns by
 * DataContract and System.Text.Json.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	[DataContract]
	public class GetCampaignsResponse
	{
		///
		/// Summary:
		/// A list of Campaigns.
		///
		[DataMember(Name = "campaigns")]
		[JsonPropertyName("campaigns")]
		public IList<Campaign> Campaigns { get; set; }
	}
}
