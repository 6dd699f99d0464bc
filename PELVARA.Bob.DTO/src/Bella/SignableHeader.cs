/*
 * Concrete header whose default constructor starts Metadata as an empty dictionary.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Bella {
	public class SignableHeader : AbstractSignableHeader {
		public SignableHeader() {
			Metadata = new Dictionary<string, string>();
		}

		/// <summary>
		/// Shares the root's Metadata dictionary instance rather than copying it.
		/// </summary>
		public SignableHeader(AbstractSignableHeader root) {
			Metadata = root.Metadata;
			Hash = root.Hash;
		}
	}
}
