/*
 * Request with an email and an auto-receipt flag, serialized under camel-case names.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Security
{
	[DataContract]
	public class UserUpdateRequest
	{
		[DataMember(Name = "email")]
		public string Email { get; set; }

		[DataMember(Name = "autoReceipt")]
		public bool AutoReceipt { get; set; }

	}
}
