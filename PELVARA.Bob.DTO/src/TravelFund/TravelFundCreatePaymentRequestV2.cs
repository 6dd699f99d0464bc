using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.ModelValidation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.TravelFund
{
	/// <summary>
	/// Differs from the first version in three ways. Reference is no longer required. ProductIds is
	/// required and checked with IdentifierFormat instead of CollectionLength. A BearerToken is
	/// required and must pass BearerTokenFormat, and is exposed through IWithBearerToken for the
	/// authenticity check.
	/// </summary>
	[DataContract]
	public class TravelFundCreatePaymentRequestV2 : IWithBearerToken
	{
	/// <summary>
	/// Gets or sets the amount to use on the created payment.
	/// </summary>
	[MoneyRange]
	[DataMember(Name = "amount")]
	[JsonPropertyName("amount")]
	public int Amount100 { get; set; }
	
	/// <summary>
	/// Gets or sets the products ids to be used on the created payment.
	/// </summary>
	[Required]
	[IdentifierFormat]
	[DataMember(Name = "productIds")]
	[JsonPropertyName("productIds")]
	public IList<int> ProductIds { get; set; }

	/// <summary>
	/// Gets or sets the date the payment shall become valid.
	/// </summary>
	[DataMember(Name = "startOfValidity")]
	[JsonPropertyName("startOfValidity")]
	public DateTime? StartOfValidity { get; set; }
	
	/// <summary>
	/// Gets or sets the created payment reference.
	/// </summary>
	[DataMember(Name = "reference")]
	[JsonPropertyName("reference")]
	public string Reference { get; set; }

	/// <summary>
	/// Gets or sets whether to activate the payment right away.
	/// </summary>
	[DataMember(Name = "activateNow")]
	[JsonPropertyName("activateNow")]
	public bool ActivateNow { get; set; }

	/// <summary>
	/// Gets or sets the external bearer token used for authenticity control.
	/// </summary>
	[Required]
	[BearerTokenFormat]
	[DataMember(Name = "bearerToken")]
	[JsonPropertyName("bearerToken")]
	public string BearerToken { get; set; }
	}
}
