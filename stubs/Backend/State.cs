// Backend stand-in: the server's state, kept in memory: users, bearers, offers, payments, tickets, funds.
using System.Security.Cryptography;
using Microsoft.IdentityModel.Tokens;
using PELVARA.Api.DTO.Notification;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.Ticket;

namespace PELVARA.Backend;

/// <summary>A registered user; verified once the SMS code was given back.</summary>
public sealed class UserAccount
{
    public int Id { get; init; }
    public string Phone { get; init; } = "";
    public string? Email { get; set; }
    public bool AutoReceipt { get; set; }
    public string Secret { get; set; } = "";
    public bool Verified { get; set; }
    public string? Code { get; set; }
    public DateTime CodeSentUtc { get; set; }
    public bool HasCreditCard { get; set; }
    public int Balance { get; set; }
    public DateTime Created { get; init; }
}

/// <summary>A bearer token the app made, anonymous or claimed by a user.</summary>
public sealed class Bearer
{
    public string Token { get; init; } = "";
    public int? UserId { get; set; }
    public Dictionary<string, string> Metadata { get; set; } = new();
    /// <summary>Attestation challenges handed out and not answered yet.</summary>
    public HashSet<Guid> Nonces { get; } = new();
    public int AttestationErrors { get; set; }
    /// <summary>The device that redeemed a code under this bearer, so its tickets issued to no user are that device's.</summary>
    public Guid? Device { get; set; }
}

/// <summary>A priced offer handed out by api/v2/product; payments name offers by id.</summary>
public sealed record Offer(int Id, int UserId, int CategoryId, int TravellerCategoryId, int Count, IList<int> ZoneIds, int Amount100);

/// <summary>What a payment is for.</summary>
public enum PaymentKind { Tickets, FundFill, CardRegistration }

/// <summary>
/// A payment at the billing service stand-in: created unpaid and kept unpaid, except a travel fund
/// payment (paid from the balance) or one marked paid by a test's own call.
/// </summary>
public sealed class Payment
{
    public string CorrelationId { get; init; } = "";
    public int UserId { get; init; }
    public PaymentKind Kind { get; init; }
    public Paymethod Method { get; init; }
    public int Amount100 { get; init; }
    public IList<int> OfferIds { get; init; } = new List<int>();
    public string? Reference { get; init; }
    public DateTime? StartOfValidity { get; init; }
    public bool ActivateNow { get; init; }
    public string? BearerToken { get; init; }
    public bool Paid { get; set; }
    public bool Consumed { get; set; }
    public int? TicketId { get; set; }
}

/// <summary>A movement on a user's travel fund (positive fills, negative purchases).</summary>
public sealed record FundTransaction(int Id, int UserId, int Amount100, DateTime Time, string Text);

/// <summary>
/// Everything the server knows. Handlers lock this object, so plain collections are enough.
/// </summary>
public sealed class State
{
    public State(Catalogue catalogue, Timetable timetable)
    {
        Catalogue = catalogue;
        Timetable = timetable;
        ChecksumSecret = Environment.GetEnvironmentVariable("PELVARA_CHECKSUM_SECRET") ?? "";
        Issuer = new TicketIssuer();
    }

    public Catalogue Catalogue { get; }
    public Timetable Timetable { get; }
    public TicketIssuer Issuer { get; }
    public string ChecksumSecret { get; }

    public Dictionary<int, UserAccount> Users { get; } = new();
    public Dictionary<string, Bearer> Bearers { get; } = new();
    public Dictionary<int, Offer> Offers { get; } = new();
    public Dictionary<string, Payment> Payments { get; } = new();
    public Dictionary<int, TicketV2> Tickets { get; } = new();
    public List<FundTransaction> FundTransactions { get; } = new();
    public Dictionary<string, RegisterBearerRequest> PushRegistrations { get; } = new();
    public Dictionary<string, int> ReceiptLinks { get; } = new();
    /// <summary>Voucher or hospital code to the tickets it gave.</summary>
    public Dictionary<string, List<int>> UsedCodes { get; } = new();
    /// <summary>The code the next SMS to a phone carries, set by a test (TestHooks); otherwise it is random.</summary>
    public Dictionary<string, string> NextSmsCodes { get; } = new();
    /// <summary>Device keys with a certificate, by key identifier (hex SHA-256 of the public key).</summary>
    public Dictionary<string, (string Bearer, System.Security.Cryptography.X509Certificates.CertificateRequest Request)> DeviceKeys { get; } = new();
    /// <summary>Hub access tokens handed out by the negotiate path, to the user id they stand for.</summary>
    public Dictionary<string, string> HubTokens { get; } = new();
    /// <summary>Live-position subscriptions per hub user id: journeys (line, journey no) and lines.</summary>
    public Dictionary<string, (HashSet<(int Line, int Journey)> Journeys, HashSet<int> Lines)> PosRoi { get; } = new();

    private int _nextId = 1000;
    public int NextId() => ++_nextId;

    public static string NewToken(int bytes = 16) => Base64UrlEncoder.Encode(RandomNumberGenerator.GetBytes(bytes));

    public Bearer BearerFor(string token)
    {
        if (!Bearers.TryGetValue(token, out var bearer))
            Bearers[token] = bearer = new Bearer { Token = token };
        return bearer;
    }

    public UserAccount? UserByPhone(string phone) => Users.Values.FirstOrDefault(u => u.Phone == Phones.Normalize(phone));
}
