/*
 * Response holding a bearer token, serialized under the name "bearer".
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Security
{
	[DataContract]
	public class CodeResponse
	{
		[DataMember(Name = "bearer")]
		public string BearerToken { get; set; }
	}
}
