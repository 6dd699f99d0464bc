/*
 * Holds one logged activity, carried as plain data by both DataContractSerializer and
 * System.Text.Json under the same camelCase wire names. Each entry ties a time and an Endpoint to
 * who acted, through the admin fields or the customer fields, to the ids of the objects touched,
 * and to the request and response payloads. The two response lists use the same item types as
 * BaseActivityResponse.Items and ChangedItems.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.ActivityLogging
{
    [DataContract]
    public class ActivityLog
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// Not nullable, so a payload that omits time deserializes to DateTime.MinValue rather than
        /// null.
        /// </summary>
        [DataMember(Name = "time")]
        [JsonPropertyName("time")]
        public DateTime Time { get; set; }

        /// <summary>
        /// The performer is described by two nullable groups: admin id and full name here, and
        /// customer id, email and phone below. The type itself does not require that only one group
        /// is set.
        /// </summary>
        [DataMember(Name = "performedByAdminUserId")]
        [JsonPropertyName("performedByAdminUserId")]
        public int? PerformedByAdminUserId { get; set; }

        [DataMember(Name = "performedByAdminUserFullName")]
        [JsonPropertyName("performedByAdminUserFullName")]
        public string PerformedByAdminUserFullName { get; set; }

        [Identifier]
        [DataMember(Name = "performedByCustomerId")]
        [JsonPropertyName("performedByCustomerId")]
        public int? PerformedByCustomerId { get; set; }

        [DataMember(Name = "performedByCustomerEmail")]
        [JsonPropertyName("performedByCustomerEmail")]
        public string PerformedByCustomerEmail { get; set; }

        [DataMember(Name = "performedByCustomerPhoneNumber")]
        [JsonPropertyName("performedByCustomerPhoneNumber")]
        public string PerformedByCustomerPhoneNumber { get; set; }

        /// <summary>
        /// CustomerId, TicketOrderId and FundTransactionId name the objects the activity concerns,
        /// apart from the performer fields, and match the three optional filters of
        /// GetActivityLogsRequest.
        /// </summary>
        [Identifier]
        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        public int? CustomerId { get; set; }

        [Identifier]
        [DataMember(Name = "ticketOrderId")]
        [JsonPropertyName("ticketOrderId")]
        public int? TicketOrderId { get; set; }

        [Identifier]
        [DataMember(Name = "fundTransactionId")]
        [JsonPropertyName("fundTransactionId")]
        public int? FundTransactionId { get; set; }

        [DataMember(Name = "customerEmail")]
        [JsonPropertyName("customerEmail")]
        public string CustomerEmail { get; set; }

        [DataMember(Name = "endpoint")]
        [JsonPropertyName("endpoint")]
        public Endpoint Endpoint { get; set; }

        /// <summary>
        /// Request and response bodies are kept as opaque strings, while ResponseValues and
        /// ResponseChangedValues hold structured key and value pairs.
        /// </summary>
        [DataMember(Name = "requestData")]
        [JsonPropertyName("requestData")]
        public string RequestData { get; set; }

        [DataMember(Name = "responseData")]
        [JsonPropertyName("responseData")]
        public string ResponseData { get; set; }

        [DataMember(Name = "responseValues")]
        [JsonPropertyName("responseValues")]
        public List<ActivityResponseItem> ResponseValues { get; set; }

        [DataMember(Name = "responseChangedValues")]
        [JsonPropertyName("responseChangedValues")]
        public List<ActivityResponseChangedItem> ResponseChangedValues { get; set; }
    }
}
