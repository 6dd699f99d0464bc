/*
 * Abstract base for a signable header carrying a version, string metadata and a hash, each named
 * identically for DataContract and System.Text.Json serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Bella {
	[DataContract]
	public abstract class AbstractSignableHeader {
		///
		/// Summary:
		/// The version.
		///
		[DataMember(Name = "version")]
		[JsonPropertyName("version")]
		public int Version { get; set; }

		///
		/// Summary:
		/// The metadata.
		///
		[DataMember(Name = "metadata")]
		[JsonPropertyName("metadata")]
		public Dictionary<string, string> Metadata { get; set; }

		///
		/// Summary:
		/// The hash.
		///
		[DataMember(Name = "hash")]
		[JsonPropertyName("hash")]
		public string Hash { get; set; }
	}
}
