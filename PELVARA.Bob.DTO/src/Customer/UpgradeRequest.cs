/*
 * Upgrade request body with no explicit keys, so its JSON names follow the property names as
 * shaped by the serializer's naming policy.
 */
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.Bella;

namespace PELVARA.Bob.DTO.Customer
{
    public class UpgradeRequest : IWithBearerToken
    {
        public string Csr { get; set; }
        public string Token { get; set; }
        public DeviceType DeviceType { get; set; }
        public string BearerToken { get; set; }
    }
}
