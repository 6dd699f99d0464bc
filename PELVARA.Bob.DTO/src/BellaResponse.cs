/*
 * Generic response envelope carrying a typed Result of type T beside status and error fields, each
 * written under the same camel-case key by DataContractSerializer and System.Text.Json. StatusCode
 * is a BellaStatusCode enum that ToPrettyString turns into text, and ErrorPopup nests a message
 * and title under the errorPopup key.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO
{
    [DataContract]
    public class BellaResponse<T>
    {
        [DataMember(Name = "result")]
        [JsonPropertyName("result")]
        public T Result { get; set; }

        /// <summary>
        /// Legacy error reporting status field, please see statusCode below.
        /// </summary>
        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public string Status { get; set; }

        /// <summary>
        /// ToPrettyString turns this value into readable text; a value with no case there comes
        /// back as an "Invalid status code" string instead of throwing.
        /// </summary>
        [DataMember(Name = "statusCode")]
        [JsonPropertyName("statusCode")]
        public BellaStatusCode StatusCode { get; set; }

        [DataMember(Name = "errorMessage")]
        [JsonPropertyName("errorMessage")]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "errorId")]
        [JsonPropertyName("errorId")]
        public long ErrorId { get; set; }

        [DataMember(Name = "stackTrace")]
        [JsonPropertyName("stackTrace")]
        public string StackTrace { get; set; }

        [DataMember(Name = "skipActivityLogging")]
        [JsonPropertyName("skipActivityLogging")]
        public bool SkipActivityLogging { get; set; }

        [DataMember(Name = "friendlyErrorMessage")]
        [JsonPropertyName("friendlyErrorMessage")]
        public string FriendlyErrorMessage { get; set; }

        /// <summary>
        /// ErrorPopup is a DataContract, so DataContractSerializer uses its DataMember names.
        /// </summary>
        [DataMember(Name = "errorPopup")]
        [JsonPropertyName("errorPopup")]
        public ErrorPopup ErrorPopup { get; set; }
    }

    /// <summary>
    /// Nested message and title pair used by BellaResponse.ErrorPopup; as a DataContract, only its
    /// DataMember-marked members are serialized by DataContractSerializer.
    /// </summary>
    [DataContract]
    public class ErrorPopup
    {
        [DataMember(Name = "message")]
        [JsonPropertyName("message")]
        public string Message { get; set; }

        [DataMember(Name = "title")]
        [JsonPropertyName("title")]
        public string Title { get; set; }
    }
}
