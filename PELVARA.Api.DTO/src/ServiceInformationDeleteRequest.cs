/*
 * Request to delete a service message by id, carrying the inherited checksum. Id has no
 * JsonPropertyName, and System.Text.Json ignores DataMember names.
 */
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Api.DTO;

public class ServiceInformationDeleteRequest : AbstractChecksumRequest
{
    /// <summary>
    /// Servtmeddelandets identifierare.
    /// </summary>
    [DataMember(Name = "id")]
    [IdentifierFormat]
    public int Id { get; set; }
}
