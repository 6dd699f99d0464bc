using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Bella {
	/// <summary>
	/// Only id, device and key type are signed, so key data and timestamps can change without
	/// affecting the signature.
	/// </summary>
	[DataContract]
	public class DeviceKeyRequest : ISignable {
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
		/// IssuedAtTimestamp is the issued at timestamp.
		///
		[DataMember(Name = "iat")]
		[JsonPropertyName("iat")]
		public long IssuedAtTimestamp { get; set; }

		///
		/// Summary:
		/// ExpireTimestamp is timestamp when the provided key will no longer be valid.
		///
		[DataMember(Name = "exp")]
		[JsonPropertyName("exp")]
		public long ExpireTimestamp { get; set; }

		/// <summary>
		/// Order matters: a changed order yields a different signature.
		/// </summary>
		public object[] GetSignObjects() {
			return new object[] { MasterKeyIdentifier, DeviceIdentifier, KeyType };
		}
	}
}
