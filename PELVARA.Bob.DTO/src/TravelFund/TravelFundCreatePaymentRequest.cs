using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.ModelValidation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.TravelFund
{
	/// <summary>
	/// The C# name Amount100 says one-hundreds, but the JSON key is plain "amount". MoneyRange
	/// limits it and CollectionLength limits ProductIds. Reference is required here. A null
	/// StartOfValidity means no start date was given.
	/// </summary>
	[DataContract]
	public class TravelFundCreatePaymentRequest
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
	[CollectionLength]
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
	[Required]
	[DataMember(Name = "reference")]
	[JsonPropertyName("reference")]
	public string Reference { get; set; }

	/// <summary>
	/// Gets or sets whether to activate the payment right away.
	/// </summary>
	[DataMember(Name = "activateNow")]
	[JsonPropertyName("activateNow")]
	public bool ActivateNow { get; set; }
	}
}
