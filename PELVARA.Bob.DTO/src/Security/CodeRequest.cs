/*
 * Request data carrying a device GUID and a phone number, serialized under camel-case names.
 */
using System;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Security
{
	[DataContract]
	public class CodeRequest
	{
		[DataMember(Name = "deviceId")]
		public Guid DeviceId { get; set; }

		[DataMember(Name = "phoneNumber")]
		public string PhoneNumber { get; set; }
	}
}
