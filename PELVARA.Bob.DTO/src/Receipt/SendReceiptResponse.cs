/*
 * Response type that adds no members to BaseActivityResponse.
 */
using PELVARA.Bob.DTO.ActivityLogging;
using JsonPropertyName = System.Text.Json.Serialization.JsonPropertyNameAttribute;

namespace PELVARA.Bob.DTO.Receipt
{
    public class SendReceiptResponse : BaseActivityResponse
    {
    }
}
