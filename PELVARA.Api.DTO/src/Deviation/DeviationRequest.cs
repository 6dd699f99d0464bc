/*
 * Stops and lines each arrive as one string, and both are tagged ExternalIdentifier.
 */
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Deviation
{
    public class DeviationRequest
    {
        [ExternalIdentifier]
        public string Stops { get; set; }

        [ExternalIdentifier]
        public string Lines { get; set; }
    }
}
