/*
 * Request naming an image, with an ETag; only ImageName carries Required for DataAnnotations
 * validation, and the setters are private, so values come in through the constructor.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Content
{
    [DataContract]
    public class ImageContentRequest
    {
        [DataMember(Name = "imageName")]
        [Required]
        [JsonPropertyName("imageName")]
        public string ImageName { get; private set; }

        [DataMember(Name = "eTag")]
        [JsonPropertyName("eTag")]
        public string ETag { get; private set; }

        public ImageContentRequest(string imageName, string eTag)
        {
            ImageName = imageName;
            ETag = eTag;
        }
    }
}
