using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using PELVARA.Api.DTO.User;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Operations;
using PELVARA.Bob.DTO.Bella;
using Xunit;

namespace PELVARA.Tests.PortableHelpers;

/// <summary>
/// The tests below change the app-wide REST client and clock correction, so they run alone.
/// </summary>
[CollectionDefinition("PortableHttp", DisableParallelization = true)]
public class PortableHttpCollection
{
}

/// <summary>
/// The signed requests of PELVARA.App.Portable's Operations: their checksum, and the one fallback attempt of
/// PostSignedRequestWithFallback, and the clock correction learned from the backend.
/// </summary>
[Collection("PortableHttp")]
public class SignedRequestTests
{
    private static string Hmac(string key, string text) =>
        Convert.ToBase64String(HMACSHA384.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(text)));

    [Fact]
    public async Task SignedRequest_IsCheckedWithTheAppSecretOverHeaderAndPayload()
    {
        var payload = new BellaUserVerifyRequestV2 { UserId = 7, Code = "1234", BearerToken = "token" };

        var first = await BaseOperations.CreateSignedRequestAsync(payload);
        var second = await BaseOperations.CreateSignedRequestAsync(payload);

        var header = (SignableHeaderV1)first.Header;
        var secret = Constants.Instance.ChecksumSecret;
        Assert.Equal(Hmac(secret, header.Signature()), header.Hash);
        Assert.Equal(Hmac(secret, header.Signature() + "." + JsonConvert.SerializeObject(payload)), first.Checksum);
        // Each request carries its own salt, so the same payload never gets the same checksum.
        Assert.NotEqual(first.Checksum, second.Checksum);
    }

    [Fact]
    public async Task Fallback_SignsAnewAndPostsOnceMore_WhenTheBackendCannotBeReached()
    {
        using var server = new LoopbackServer(
            (503, "", null),
            (200, "{\"userId\":42,\"result\":true}", null));

        var response = await BaseOperations.PostSignedRequestWithFallback<BellaUserRegisterResponseV2, BellaUserVerifyRequestV2>(
            server.Url + "api/v2/user/verify", new BellaUserVerifyRequestV2 { UserId = 42, Code = "1" });

        Assert.Equal(42, response.UserId);
        Assert.Equal(2, server.RequestBodies.Count);
        // Signed anew: a new salt, so the second body differs from the first.
        Assert.NotEqual(server.RequestBodies[0], server.RequestBodies[1]);
    }

    [Fact]
    public async Task Fallback_DoesNotRetry_WhenTheBackendAnswersWithAnError()
    {
        using var server = new LoopbackServer(
            (400, "{\"errorCode\":30061,\"message\":\"blocked\"}", null),
            (200, "{\"userId\":42,\"result\":true}", null));

        await Assert.ThrowsAsync<BackendErrorException>(() =>
            BaseOperations.PostSignedRequestWithFallback<BellaUserRegisterResponseV2, BellaUserVerifyRequestV2>(
                server.Url + "api/v2/user/verify", new BellaUserVerifyRequestV2 { UserId = 42, Code = "1" }));
        Assert.Single(server.RequestBodies);
    }

    [Fact]
    public async Task Clock_FollowsTheBackendsDateHeader()
    {
        var serverNow = DateTimeOffset.UtcNow.AddHours(1);
        using var server = new LoopbackServer((200, "", serverNow), (200, "", DateTimeOffset.UtcNow));
        using var client = new HttpClient(TimeDifferenceHelper.HttpClientHandler(true), false);

        await client.GetAsync(server.Url);
        var adjusted = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
        await client.GetAsync(server.Url);

        Assert.InRange(adjusted, serverNow.UtcDateTime.AddSeconds(-5), serverNow.UtcDateTime.AddSeconds(5));
        // A server in step with the device (within the header's one-second resolution) takes the
        // correction away again.
        Assert.Equal(TimeSpan.Zero, TimeDifferenceHelper.Instance.TimeDifference);
        // Leaves an unused handler for the REST client, as at the app's start.
        TimeDifferenceHelper.HttpClientHandler(true);
    }
}
