/*
 * Wraps a list of ServiceInformation messages, serialized under the member name "Messages" because
 * DataMember gives no Name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[Obsolete("This has been deprecated.")]
[DataContract]
public class ServiceInformationResponse
{
    [DataMember]
    [JsonPropertyName("Messages")]
    public List<ServiceInformation> Messages { get; set; }
}
