// Backend stand-in: the ticket issuer: Mtb bundles signed with BoB.MTB's IssuerSignature, and device keys, from keys made at start.
using System.Security.Cryptography;
using BoB.MTB;
using Microsoft.IdentityModel.Tokens;
using PELVARA.Bob.DTO.Bella;
using PELVARA.Bob.DTO.Ticket;

namespace PELVARA.Backend;

/// <summary>
/// Makes each activated ticket's Mtb (an issuer signature over its ticket bundle) with an ES256 key made
/// when the server starts, and derives each bearer's device key from a master key made at the same time.
/// </summary>
public sealed class TicketIssuer
{
    public const string IssuerId = "PELVARA-STANDIN";
    private readonly JsonWebKey _issuerKey;
    private readonly SymmetricSecurityKey _masterKey;
    private readonly string _masterKeyId = "mk-" + State.NewToken(4);

    public TicketIssuer()
    {
        var ecdsa = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        _issuerKey = JsonWebKeyConverter.ConvertFromECDsaSecurityKey(new ECDsaSecurityKey(ecdsa) { KeyId = "ik-" + State.NewToken(4) });
        _masterKey = new SymmetricSecurityKey(RandomNumberGenerator.GetBytes(32));
    }

    /// <summary>The bundle of an activated ticket, valid from <paramref name="start"/> for the ticket's activation time.</summary>
    public string MakeMtb(TicketV2 ticket, DateTime start)
    {
        var end = start.AddSeconds(ticket.ActivationValidInSeconds);
        var issuer = new IssuerSignature
        {
            Algorithm = "ES256",
            KeyIdentifier = _issuerKey.KeyId,
            IssuerIdentifier = IssuerId,
            MTSMinorVersion = "1",
            NotBefore = start,
            Expiry = end,
            DeviceSignatureProvider = IssuerId,
            DeviceSignatureIdentifier = ticket.BearerToken,
            Key = _issuerKey,
            TicketBundle = new Dictionary<string, IList<object>>
            {
                ["tid"] = new List<object> { ticket.Id },
                ["pc"] = new List<object> { ticket.ProductCategory.Id },
                ["tc"] = ticket.Travellers.SelectMany(t => new object[] { t.Id, t.Count }).ToList(),
                ["z"] = ticket.Zones.Select(z => (object)z.ZoneId).ToList(),
                ["vf"] = new List<object> { new DateTimeOffset(start).ToUnixTimeSeconds() },
                ["vt"] = new List<object> { new DateTimeOffset(end).ToUnixTimeSeconds() }
            }
        };
        issuer.Sign();
        ticket.IssuerSignatureExpire = end;
        return new Mtb { Version = "1", IssuerSignature = issuer }.ToMtbBase64();
    }

    /// <summary>The device key of a bearer: the master key run through BoB.MTB's key derivation with the token as device id.</summary>
    public DeviceKeyResponse DeviceKey(string bearerToken)
    {
        string deviceId;
        try
        {
            Base64UrlEncoder.DecodeBytes(bearerToken);
            deviceId = bearerToken;
        }
        catch (FormatException)
        {
            deviceId = Base64UrlEncoder.Encode(bearerToken);
        }
        var key = DeviceKeyGenerator.Kdf(deviceId, _masterKeyId, _masterKey);
        return new DeviceKeyResponse
        {
            MasterKeyIdentifier = _masterKeyId,
            DeviceIdentifier = bearerToken,
            KeyType = "oct",
            // "The base 64 encoded key data" (PELVARA.Bob.DTO's DeviceKeyResponse): plain base 64, as the app decodes it.
            KeyData = Convert.ToBase64String(key.Key),
            ExpireTimestamp = DateTimeOffset.UtcNow.AddDays(30).ToUnixTimeSeconds()
        };
    }
}
