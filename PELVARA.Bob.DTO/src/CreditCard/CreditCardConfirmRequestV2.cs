using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.CreditCard
{
	/// <summary>
	/// V2 confirms by correlation id instead of transaction id; Required makes a missing value fail
	/// validation.
	/// </summary>
	[DataContract]
	public class CreditCardConfirmRequestV2 : IWithoutCustomerUserId
	{
		///
		/// Summary:
		/// The UUID used to correlate steps within a confirmation flow. Created during the
		/// registration and passed as a query parameter at redirect to the shell.
		///
		[Required]
		[ModelValidation.CorrelationIdFormat]
		[DataMember(Name = "correlationId")]
		[JsonPropertyName("correlationId")]
		public string CorrelationId { get; set; }
	}
}
