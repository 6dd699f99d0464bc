/*
 * Response that returns a downloaded file as encoded text along with its file name and extension,
 * under fixed camelCase JSON property names.
 */
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Transaction
{
    public class DownloadTransactionDataResponse
    {
        [JsonPropertyName("encodedFileData")]
        public string EncodedFileData { get; set; }

        [JsonPropertyName("fileName")]
        public string FileName { get; set; }
        
        [JsonPropertyName("extension")]
        public string Extension { get; set; }
    }
}
