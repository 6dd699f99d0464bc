using System.Runtime.Serialization;
using PELVARA.Bob.DTO.Bella;

namespace PELVARA.Bob.DTO.Security
{
	/// <summary>
	/// Request to verify a user with the SMS code, app attestation and a certificate signing
	/// request.
	/// </summary>
	[DataContract]
	public class UserVerifyRequestV3
	{
		/// <summary>
		/// The phone number of the user
		/// </summary>
		[DataMember(Name = "phoneNumber")]
		public string PhoneNumber { get; set; }

		/// <summary>
		/// The "code" from the SMS message
		/// </summary>
		[DataMember(Name = "code")]
		public string Code { get; set; }

		/// <summary>
		/// The bearer token from the phone/app
		/// </summary>
		[DataMember(Name = "bearerToken")]
		public string BearerToken { get; set; }

		/// <summary>
		/// The Attestation token from the app
		/// </summary>
		[DataMember(Name = "appAttestToken")]
		public string AppAttestToken { get; set; }

		/// <summary>
		/// The type of device that the verification is for
		/// </summary>
		[DataMember(Name = "deviceType")]
		public DeviceType DeviceType { get; set; }

		/// <summary>
		/// Certificate signing request
		/// </summary>
		[DataMember(Name = "csr")]
		public string Csr { get; set; }
	}

	/// <summary>
	/// Result of a verification, carrying the identifier and the signed certificate.
	/// </summary>
	[DataContract]
	public class UserVerifyResponse
	{
		/// <summary>
		/// Identifier
		/// </summary>
		[DataMember(Name = "id")]
		public int Id { get; set; }

		/// <summary>
		/// Signed certificate
		/// </summary>
		[DataMember(Name = "certificate")]
		public string Certificate { get; set; }
	}
}
