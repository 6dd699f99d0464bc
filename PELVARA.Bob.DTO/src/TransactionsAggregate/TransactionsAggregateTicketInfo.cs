using System.Collections.Generic; // For List<Zone>
using System.Runtime.Serialization; // For DataContract, DataMember attributes
using PELVARA.Bob.DTO.Product; // For Zone
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.TransactionsAggregate
{
    /// <summary>
    /// Ticked Information.
    /// </summary>
    [DataContract]
    public class TransactionsAggregateTicketInfo
    {
        /* PROPERTIES */

        /// <summary>
        /// Tells the customer how much it will cost
        /// Balance = FundBalance100 + OrderPrice100
        /// </summary>
        [DataMember(Name = "fare100")]
        [System.Text.Json.Serialization.JsonPropertyName("fare100")]
        public int Fare100
        {
            // Amount in hundredths; a Fare100 of 3200 is a fare of 32.00.
            get; set;
        }

        /// <summary>
        /// Tells where the ticket would be valid.
        /// </summary>
        [DataMember(Name = "zones")]
        [System.Text.Json.Serialization.JsonPropertyName("zones")]
        public List<Zone> Zones
        {
            get; set;
        }

        /// <summary>
        /// The operator.
        /// </summary>
        [DataMember(Name = "pperatorValue")]
        [System.Text.Json.Serialization.JsonPropertyName("pperatorValue")]
        public ProductDefinitions.Operator OperatorValue
        {
            // The wire name is spelled "pperatorValue" in both attributes, and clients match it
            // exactly, so changing the spelling breaks existing payloads.
            get; set;
        }

        /// <summary>
        /// Gets or sets the fare category.
        /// </summary>
        [DataMember(Name = "paymethodValue")]
        [System.Text.Json.Serialization.JsonPropertyName("paymethodValue")]
        public PaymethodCategory PaymethodValue
        {
            get; set;
        }

        /// <summary>
        /// The validTime Minutes.
        /// </summary>
        [DataMember(Name = "validMinutes")]
        [System.Text.Json.Serialization.JsonPropertyName("validMinutes")]
        public int ValidMinutes
        {
            // Validity length in minutes; 90 means the ticket is valid for an hour and a half.
            get; set;
        }

        /// <summary>
        /// Gets or sets the traveller category.
        /// </summary>
        [DataMember(Name = "travellerCategoryValue")]
        [System.Text.Json.Serialization.JsonPropertyName("travellerCategoryValue")]
        public TravellerCategory TravellerCategoryValue
        {
            get; set;
        }
    }
}
