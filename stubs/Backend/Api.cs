// Backend stand-in: request envelopes (plain, signed, user-bound), their checksums, JSON answers and error bodies.
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PELVARA.Api.DTO.Error;
using PELVARA.Bob.DTO.Bella;

namespace PELVARA.Backend;

/// <summary>
/// How a request is wrapped: a bare DTO, a SignedRequest (header and checksum keyed with the shared
/// secret) or a BellaRequest (checksum keyed with the user's own secret).
/// </summary>
public enum Auth { Plain, Signed, User }

/// <summary>
/// One call as read from its envelope: the payload, the user the request is bound to and the
/// device its header names (empty for a bare DTO).
/// </summary>
public sealed record Call<T>(T Payload, UserAccount? User, HttpContext Http, Guid Device = default)
{
    /// <summary>The user of a user-bound call (never null for Auth.User).</summary>
    public UserAccount Me => User!;
}

/// <summary>
/// An error answered as {"errorCode": n, "message": "..."} with a non-2xx status, as PELVARA.App.Portable's Rest reads it.
/// </summary>
public sealed class ApiException(BackendErrorCode code, string message, int status = 400) : Exception(message)
{
    public BackendErrorCode Code { get; } = code;
    public int Status { get; } = status;
}

/// <summary>
/// Reads the envelopes PELVARA.App.Portable's BaseOperations writes and checks their checksums the way PELVARA.App.Portable's
/// SecurityChecksum computes them.
/// </summary>
public static class Api
{
    private static readonly JsonSerializer Serializer = JsonSerializer.CreateDefault();

    public static ApiException Error(BackendErrorCode code, string message, int status = 400) => new(code, message, status);

    /// <summary>Maps a POST path whose body is read as the given envelope; the handler runs under the state lock.</summary>
    public static void Post<T>(this WebApplication app, string path, Auth auth, Func<Call<T>, object?> handle)
    {
        app.MapPost(path, async (HttpContext http, State state) =>
        {
            var body = await ReadBodyAsync(http);
            object? result;
            lock (state)
            {
                result = handle(Open<T>(body, auth, state, http));
            }
            return Json(result);
        });
    }

    /// <summary>Maps a GET path; the handler runs under the state lock.</summary>
    public static void Get(this WebApplication app, string path, Func<HttpContext, object?> handle)
    {
        app.MapGet(path, (HttpContext http, State state) =>
        {
            lock (state)
            {
                return Json(handle(http));
            }
        });
    }

    public static IResult Json(object? value) =>
        value == null ? Results.Ok() : Results.Text(JsonConvert.SerializeObject(value), "application/json", Encoding.UTF8);

    public static string Hmac(string key, string text) =>
        Convert.ToBase64String(HMACSHA384.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(text)));

    private static async Task<JObject> ReadBodyAsync(HttpContext http)
    {
        try
        {
            // Dates and numbers stay as written, so the payload can be re-serialized to the very text
            // that the app's checksum was computed over.
            using var reader = new JsonTextReader(new StreamReader(http.Request.Body))
            {
                DateParseHandling = DateParseHandling.None,
                FloatParseHandling = FloatParseHandling.Decimal
            };
            return (JObject)await JToken.ReadFromAsync(reader);
        }
        catch (Exception e) when (e is JsonException or InvalidCastException)
        {
            throw Error(BackendErrorCode.BadRequestFormat, "The body is not a JSON object.");
        }
    }

    private static Call<T> Open<T>(JObject body, Auth auth, State state, HttpContext http)
    {
        if (auth == Auth.Plain)
            return new Call<T>(As<T>(body), null, http);

        var payload = body["payload"] ?? throw Error(BackendErrorCode.BadRequestFormat, "The request has no payload.");
        var payloadJson = payload.ToString(Formatting.None);
        var root = body["header"]?.ToObject<SignableHeader>(Serializer)
                   ?? throw Error(BackendErrorCode.HeaderValidationFailed, "The request has no header.");
        var header = new SignableHeaderV1(root);
        string signature;
        try
        {
            signature = header.Signature();
            if (!header.Validate()) throw new FormatException();
        }
        catch (Exception e) when (e is KeyNotFoundException or FormatException or OverflowException)
        {
            throw Error(BackendErrorCode.HeaderValidationFailed, "The request header is incomplete.");
        }

        var checksum = (string?)body["checksum"];
        // With PELVARA_CHECKSUM_SECRET empty the app has no usable key, so the shared-secret checks
        // are skipped; the user-bound checksum below is always checked.
        if (state.ChecksumSecret.Length > 0)
        {
            if (header.Hash != Hmac(state.ChecksumSecret, signature))
                throw Error(BackendErrorCode.InvalidHeaderHash, "The header hash does not match.", 401);
            if (auth == Auth.Signed && checksum != Hmac(state.ChecksumSecret, signature + "." + payloadJson))
                throw Error(BackendErrorCode.InvalidChecksum, "The checksum does not match.", 401);
        }

        UserAccount? user = null;
        if (auth == Auth.User)
        {
            var userId = (int?)body["userId"] ?? 0;
            user = state.Users.GetValueOrDefault(userId);
            if (user == null || !user.Verified)
                throw Error(BackendErrorCode.AppUserNotFound, "No verified user with that id.", 401);
            if (checksum != Hmac(user.Secret, $"{signature}.{userId}.{payloadJson}"))
                throw Error(BackendErrorCode.InvalidChecksum, "The checksum does not match.", 401);
        }

        return new Call<T>(As<T>(payload), user, http, header.DeviceId);
    }

    private static T As<T>(JToken token)
    {
        try
        {
            return token.ToObject<T>(Serializer)!;
        }
        catch (JsonException e)
        {
            throw Error(BackendErrorCode.BadRequestFormat, e.Message);
        }
    }
}
