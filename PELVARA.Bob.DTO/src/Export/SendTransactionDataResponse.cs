/*
 * Response for sending transaction data; it adds nothing to BaseActivityResponse.
 */
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Export;

public class SendTransactionDataResponse : BaseActivityResponse
{
}
