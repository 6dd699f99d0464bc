using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.BellaProduct; // For Paymethod
using PELVARA.Bob.DTO.Interfaces; // For ICorrelationIdAudit

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// DTO to carry parameters for how a ticket should be issued.
    /// </summary>
    [DataContract]
    public class IssueTicketRequestV2 : ICorrelationIdAudit, IWithDeviceId
    {
        /// <summary>
        /// Gets or sets a collection of product ids to issue.
        /// </summary>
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
        public Paymethod Paymethod { get; set; }

        /// <summary>
        /// Gets or sets a refence that can be used for tracking also on foreign systems.
        /// </summary>
        [DataMember(Name = "reference")]
        [System.Text.Json.Serialization.JsonPropertyName("reference")]
        public string Reference { get; set; }

        /// <summary>
        /// Gets or sets the price.100.
        /// </summary>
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
            // Not Required in V2, so it may be null after binding.
            get; set;
        }

        /// <summary>
        /// Gets or sets the Swish id.
        /// </summary>
        [DataMember(Name = "swishId")]
        [System.Text.Json.Serialization.JsonPropertyName("swishId")]
        public string SwishId
        {
            // Stays null unless the order is paid through this provider.
            get; set;
        }

        /// <summary>
        /// Gets or sets nETS transaction id.
        /// </summary>
        [DataMember(Name = "netsTransactionId")]
        [System.Text.Json.Serialization.JsonPropertyName("netsTransactionId")]
        public string NetsTransactionId
        {
            // Stays null unless the order is paid through this provider.
            get; set;
        }
    }
}
