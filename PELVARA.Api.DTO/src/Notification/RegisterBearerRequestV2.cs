/*
 * Carries the same registration fields as RegisterBearerRequest and also implements
 * IRegisterRequest, but does not derive from AbstractChecksumRequest, so no checksum fields come
 * with it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Api.DTO.Notification;

[DataContract]
public class RegisterBearerRequestV2 : IRegisterRequest
{
    [DataMember( Name = "registrationId" )] 
    [JsonPropertyName( "registrationId" )]
    public string? RegistrationId { get; set; }

    [DataMember( Name = "handle" )] 
    [JsonPropertyName( "handle" )]
    public string? Handle { get; set; }

    [DataMember(Name = "build")]
    [JsonPropertyName("build")]
    public int Build { get; set; }

    [DataMember(Name = "platform")]
    [JsonPropertyName("platform")]
    public string? Platform { get; set; }

    /// <summary>
    /// Only BearerTokenFormat applies here; with no Required attribute the token may be absent.
    /// </summary>
    [BearerTokenFormat]
    [DataMember(Name = "bearerToken")]
    [JsonPropertyName("bearerToken")]
    public string BearerToken { get; set; }
    
    /// <summary>
    /// Nullable, so a request can leave out the subscription list entirely.
    /// </summary>
    [DataMember(Name = "disturbanceSubscriptionLines")]
    [JsonPropertyName("disturbanceSubscriptionLines")]
    public IList<int>? DisturbanceSubscriptionLines { get; set; }
}
