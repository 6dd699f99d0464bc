/*
 * Carries one free-text search string.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.User
{
    [DataContract]
    public class UserWildSearchRequest
    {
        /// <summary>
        /// With no Name and no JsonPropertyName, both serializers use the property name, subject to
        /// any JSON naming policy.
        /// </summary>
        [DataMember]
        public string SearchString { get; set; }
    }
}
