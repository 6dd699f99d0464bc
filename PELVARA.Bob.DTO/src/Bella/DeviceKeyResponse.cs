using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Bella {
	/// <summary>
	/// Omits iat, so the issue time is not returned.
	/// </summary>
	[DataContract]
	public class DeviceKeyResponse {
		///
		/// Summary:
		/// The master key identifier that corresponds to the master key to use.
		///
		[DataMember(Name = "kid")]
		[JsonPropertyName("kid")]
		public string MasterKeyIdentifier { get; set; }

		///
		/// Summary:
		/// The device identifier.
		///
		[DataMember(Name = "did")]
		[JsonPropertyName("did")]
		public string DeviceIdentifier { get; set; }

		///
		/// Summary:
		/// The type of key, currently only AES256.
		///
		[DataMember(Name = "kty")]
		[JsonPropertyName("kty")]
		public string KeyType { get; set; }

		///
		/// Summary:
		/// The base 64 encoded key data.
		///
		[DataMember(Name = "k")]
		[JsonPropertyName("k")]
		public string KeyData { get; set; }

		///
		/// Summary:
		/// ExpireTimestamp is timestamp when the provided key will no longer be valid.
		///
		[DataMember(Name = "exp")]
		[JsonPropertyName("exp")]
		public long ExpireTimestamp { get; set; }
	}
}
