/*
 * A request holding a line number and a route link key.
 */
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Journey;

public class LineVariantRequest
{
    [ExternalIdentifier]
    public int LineNo { get; set; }

    public string RouteLinkKey { get; set; }
}
