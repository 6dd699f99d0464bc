/*
 * Requests validator logs selected by the string Certname.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class GetValidatorLogsRequest
    {
        [DataMember(Name = "certname")]
        public string Certname { get; set; }
    }
}
