using System; // For DateTime
using System.Runtime.Serialization; // For DataContract, DataMember attributes
using PELVARA.Bob.DTO.Customer; // For CustomerDeviceInfo

namespace PELVARA.Bob.DTO.TransactionsAggregate
{
    /// <summary>
    /// Aggregated Customer information for transactions.
    /// </summary>
    [DataContract]
    public class TransactionsAggregateCustomer
    {
        /* PROPERTIES */

        /// <summary>
        /// Customer ID.
        /// </summary>
        [DataMember(Name = "id")]
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public int Id
        {
            // Serialized as "id" both by DataContract serializers and by System.Text.Json, so the
            // two wire names must be renamed together or the formats drift apart.
            get; set;
        }

        /// <summary>
        /// Phone number of the customer.
        /// </summary>
        [DataMember(Name = "phoneNumber")]
        [System.Text.Json.Serialization.JsonPropertyName("phoneNumber")]
        public string PhoneNumber
        {
            get; set;
        }

        /// <summary>
        /// Email of the customer.
        /// </summary>
        [DataMember(Name = "email")]
        [System.Text.Json.Serialization.JsonPropertyName("email")]
        public string Email
        {
            get; set;
        }

        /// <summary>
        /// Calculated device information.
        /// </summary>
        [DataMember(Name = "deviceInfo")]
        [System.Text.Json.Serialization.JsonPropertyName("deviceInfo")]
        public CustomerDeviceInfo DeviceInfo
        {
            // May be null when no device data accompanies the customer; it is a reference type
            // with no default set here.
            get; set;
        }

        /// <summary>
        /// Automatic receipt setting.
        /// </summary>
        [DataMember(Name = "autoReceipt")]
        [System.Text.Json.Serialization.JsonPropertyName("autoReceipt")]
        public bool AutoReceipt
        {
            get; set;
        }

        /// <summary>
        /// Current fund balance.
        /// </summary>
        [DataMember(Name = "fundBalance100")]
        [System.Text.Json.Serialization.JsonPropertyName("fundBalance100")]
        public int? FundBalance100
        {
            // Nullable, so JSON can carry null to mean no fund balance is known, which differs
            // from a balance of 0. The "100" suffix matches the other hundredths amounts, so 2550
            // would read as 25.50.
            get; set;
        }

        /// <summary>
        /// Customer creation date.
        /// </summary>
        [DataMember(Name = "createdDate")]
        [System.Text.Json.Serialization.JsonPropertyName("createdDate")]
        public DateTime CreatedDate
        {
            // A non-nullable DateTime, so a missing value deserializes as DateTime.MinValue rather
            // than null.
            get; set;
        }

        /// <summary>
        /// Customer status value.
        /// </summary>
        [DataMember(Name = "customerStatusValue")]
        [System.Text.Json.Serialization.JsonPropertyName("customerStatusValue")]
        public int CustomerStatusValue
        {
            // Carried as a plain int, so any value deserializes without checking it against a
            // known set of statuses.
            get; set;
        }
    }
}
