/*
 * Response carrying an image's bytes, content type and ETag, with private setters so the
 * constructor sets all three.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Content
{
    [DataContract]
    public class ImageContentResponse
    {
        [DataMember(Name = "eTag")]
        [JsonPropertyName("eTag")]
        public string ETag { get; private set; }

        /// <summary>
        /// System.Text.Json writes this byte array as one Base64 string.
        /// </summary>
        [DataMember(Name = "file")]
        [JsonPropertyName("file")]
        public byte[] File { get; private set; }

        [DataMember(Name = "contentType")]
        [JsonPropertyName("contentType")]
        public string ContentType { get; private set; }

        public ImageContentResponse(string eTag, byte[] file, string contentType)
        {
            ETag = eTag;
            File = file;
            ContentType = contentType;
        }
    }
}
