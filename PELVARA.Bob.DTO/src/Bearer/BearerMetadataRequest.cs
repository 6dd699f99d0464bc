/*
 * Defines three request shapes for sending bearer metadata, each requiring a bearer token that
 * also passes BearerTokenFormat. The first sends metadata as a free dictionary. V2 extends it with
 * an optional customer id. V3 stands alone and replaces the dictionary with five required named
 * string fields.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Bearer
{
    [DataContract]
    public class BearerMetadataRequest
    {
        /// <summary>
        /// Required rejects null and, because AllowEmptyStrings defaults to false, also rejects
        /// empty or whitespace-only strings.
        /// </summary>
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        [Required]
        [BearerTokenFormat]
        public string BearerToken { get; set; }

        /// <summary>
        /// Required only rejects null here, so an empty dictionary passes validation.
        /// </summary>
        [DataMember(Name = "metadata")]
        [JsonPropertyName("metadata")]
        [Required]
        public Dictionary<string, string> Metadata { get; set; }
    }

    [DataContract]
    public class BearerMetadataRequestV2 : BearerMetadataRequest
    {
        /// <summary>
        /// Nullable and not Required, so it may be left out and arrive as null.
        /// </summary>
        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        [IdentifierFormat]
        [Identifier]
        public int? CustomerId { get; set; }
    }

    /// <summary>
    /// Does not inherit from BearerMetadataRequest, so it has no metadata dictionary and repeats
    /// the token attributes itself.
    /// </summary>
    [DataContract]
    public class BearerMetadataRequestV3
    {
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        [Required]
        [BearerTokenFormat]
        public string BearerToken { get; set; }

        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        [IdentifierFormat]
        [Identifier]
        public int? CustomerId { get; set; }

        /// <summary>
        /// Each of these four device and app strings is Required, so a null, empty or whitespace
        /// value fails validation.
        /// </summary>
        [DataMember(Name = "modelName")]
        [JsonPropertyName("modelName")]
        [Required]
        public string ModelName { get; set; }

        [DataMember(Name = "os")]
        [JsonPropertyName("os")]
        [Required]
        public string OS { get; set; }

        [DataMember(Name = "osVersion")]
        [JsonPropertyName("osVersion")]
        [Required]
        public string OSVersion { get; set; }

        [DataMember(Name = "appVersionName")]
        [JsonPropertyName("appVersionName")]
        [Required]
        public string AppVersionName { get; set; }

        [DataMember(Name = "appBuildNo")]
        [JsonPropertyName("appBuildNo")]
        [Required]
        public string AppBuildNo { get; set; }
    }
}
