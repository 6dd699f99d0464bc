using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;
using PELVARA.Bob.DTO.BellaProduct;

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// DTO to carry paramters for how a ticket should be issued.
    /// </summary>
    [DataContract]
    public class IssueTicketRequestV3 : IWithCorrelationId, IWithDeviceId
    {
        /// <summary>
        /// Gets or sets a collection of product ids to issue.
        /// </summary>
        [CollectionLength]
        [IdentifierFormat]
        [DataMember(Name = "productIds")]
        [System.Text.Json.Serialization.JsonPropertyName("productIds")]
        public IList<int> ProductIds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to activate the ticket immediately.
        /// </summary>
        [DataMember(Name = "activateNow")]
        [System.Text.Json.Serialization.JsonPropertyName("activateNow")]
        public bool ActivateNow { get; set; }

        /// <summary>
        /// Gets or sets optional starting time for validity. If not set, validity starts when the ticket is activated.
        /// </summary>
        [DataMember(Name = "startOfValidity")]
        [System.Text.Json.Serialization.JsonPropertyName("startOfValidity")]
        public DateTimeOffset? StartOfValidity { get; set; }

        /// <summary>
        /// Gets or sets how the order will be payed for.
        /// </summary>
        [DataMember(Name = "paymethod")]
        [System.Text.Json.Serialization.JsonPropertyName("paymethod")]
        [EnumDataType(typeof(Paymethod))]
        public Paymethod Paymethod { get; set; }

        /// <summary>
        /// Gets or sets a reference that can be used for tracking also on foreign systems.
        /// </summary>
        [DataMember(Name = "reference")]
        [System.Text.Json.Serialization.JsonPropertyName("reference")]
        public string Reference { get; set; }

        /// <summary>
        /// Gets or sets the price.100.
        /// </summary>
        [MoneyRange]
        [DataMember(Name = "price100")]
        [System.Text.Json.Serialization.JsonPropertyName("price100")]
        public int Price100 { get; set; }

        /// <summary>
        /// Gets or sets the device.id (same as on Order.device_id).
        /// </summary>
        [DataMember(Name = "deviceId")]
        [System.Text.Json.Serialization.JsonPropertyName("deviceId")]
        public string DeviceId
        {
            // Optional here as well, since it carries no Required attribute.
            get; set;
        }

        /// <summary>
        /// Gets or sets app-based correlation identifier.
        /// </summary>
        [CorrelationIdFormat]
        [DataMember(Name = "correlationId")]
        [System.Text.Json.Serialization.JsonPropertyName("correlationId")]
        public string CorrelationId
        {
            // CorrelationIdFormat without Required, so a missing value skips the format check
            // under standard DataAnnotations, which treats null as valid for non-Required
            // attributes.
            get; set;
        }
    }
}
