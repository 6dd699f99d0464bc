/*
 * Wraps a single string value as a serializable object.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.User
{
    [DataContract]
    public class Key
    {
        [DataMember(Name = "value")]
        [JsonPropertyName("value")]
        public string Value { get; set; }

        /// <summary>
        /// As the only constructor, System.Text.Json binds "value" to this parameter by name.
        /// </summary>
        public Key(string value)
        {
            Value = value;
        }
    }
}
