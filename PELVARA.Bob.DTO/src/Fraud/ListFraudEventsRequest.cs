/*
 * Query for listing fraud events. It gives a time window from FromTime to ToTime, an optional
 * customer filter, paging through Take and Page, and a list of ticket event statuses to match.
 * Both time bounds are DateTimeOffset, so they carry their own UTC offset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.TicketEvent;

namespace PELVARA.Bob.DTO.Fraud
{
  public class ListFraudEventsRequest
  {
    [DataMember(Name = "fromTime"), JsonPropertyName("fromTime")]
    public DateTimeOffset FromTime { get; set; }

    [DataMember(Name = "toTime"), JsonPropertyName("toTime")]
    public DateTimeOffset ToTime { get; set; }

    /// <summary>
    /// A null CustomerId leaves the customer unspecified.
    /// </summary>
    [Identifier]
    [DataMember(Name = "customerId"), JsonPropertyName("customerId")]
    public int? CustomerId { get; set; }

    [DataMember(Name = "take"), JsonPropertyName("take")]
    public int Take { get; set; }

    [DataMember(Name = "page"), JsonPropertyName("page")]
    public int Page { get; set; }

    /// <summary>
    /// FraudStatus is a list, so one request can name several statuses at once.
    /// </summary>
    [DataMember(Name = "fraudStatus"), JsonPropertyName("fraudStatus")]
    public IList<TicketEventStatus> FraudStatus { get; set; }
  }
}
