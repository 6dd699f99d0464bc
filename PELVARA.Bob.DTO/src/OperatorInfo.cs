/*
 * Operator details exchanged as a data contract, where each property is serialized under the
 * explicit name given in its DataMember attribute.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO
{
	[DataContract]
	public class OperatorInfo
	{
		[DataMember(Name = "operatorName")]
		public string OperatorName { get; set; }

		[DataMember(Name = "orgNo")]
		public string OrgNo { get; set; }

		/// <summary>
		/// The wire name differs from the property name, so renaming PhoneNo leaves the serialized
		/// "kundtjanstTel" key unchanged, while changing Name breaks existing payloads.
		/// </summary>
		[DataMember(Name = "kundtjanstTel")]
		public string PhoneNo { get; set; }

		[DataMember(Name = "vatRegNo")]
		public string VatRegNo { get; set; }

		[DataMember(Name = "homePage")]
		public string HomePage { get; set; }

		[DataMember(Name = "email")]
		public string Email { get; set; }

		[DataMember(Name = "addressLine1")]
		public string AddressLine1 { get; set; }

		[DataMember(Name = "addressLine2")]
		public string AddressLine2 { get; set; }

		[DataMember(Name = "addressLine3")]
		public string AddressLine3 { get; set; }

		[DataMember(Name = "addressLine4")]
		public string AddressLine4 { get; set; }

	}
}
