/*
 * Asks to claim a bearer token of a given type for a customer. It has no DataContract, so
 * System.Text.Json names its properties by their own names or any configured policy.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Bearer
{
    public class ClaimBearerRequest : IWithCustomerUserId
    {
        /// <summary>
        /// EnumDataType fails validation when Type holds a number that is not a defined member of
        /// BearerType.
        /// </summary>
        [EnumDataType(typeof(BearerType))]
        public BearerType Type { get; set; }

        [Required]
        [BearerTokenFormat]
        public string BearerToken { get; set; }

        [IdentifierFormat]
        [Identifier]
        public int CustomerId { get; set; }

        /// <summary>
        /// Alias over CustomerId: get and set both go to the same value. JsonIgnore keeps that
        /// value from appearing twice in JSON.
        /// </summary>
        [JsonIgnore]
        public int CustomerUserId
        {
            get => CustomerId;
            set => CustomerId = value;
        }
    }
}
