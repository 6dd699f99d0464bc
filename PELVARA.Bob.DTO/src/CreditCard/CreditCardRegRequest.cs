/*
 * Card registration request carrying only a language code string.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.CreditCard
{
	/// <summary>
	/// StringLength(5) lets validation accept up to five characters, such as sv or en-US, and
	/// accepts null.
	/// </summary>
	[DataContract]
	public class CreditCardRegRequest : IWithoutCustomerUserId
	{
		/// <summary>
		/// The culture correlated ISO 639-1 2 letter language code.
		/// </summary>
		[StringLength(5)]
		[DataMember(Name = "cultureInfoTwoLetterLanguageString")]
		[JsonPropertyName("cultureInfoTwoLetterLanguageString")]
		public string CultureInfoTwoLetterLanguageString { get; set; }

	}
}
