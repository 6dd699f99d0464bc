/*
 * Request carrying only the inherited checksum, with no fields of its own.
 */
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO;

[DataContract]
public class ChecksumRequest : AbstractChecksumRequest
{
}
