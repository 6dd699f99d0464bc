/*
 * Tests the back-office DTO rules: the dot-joined signing strings of V1 and V2 headers, fare
 * category codes built from payment and discount flags, zone lookups, and validation attributes at
 * their bounds. Fixed device and salt GUIDs make each expected signature exact. The Swish response
 * is serialized with both System.Text.Json and Newtonsoft.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using Newtonsoft.Json.Linq;
using PELVARA.Bob.DTO.Bella;
using PELVARA.Bob.DTO.Extensions;
using PELVARA.Bob.DTO.Helpers;
using PELVARA.Bob.DTO.ModelValidation;
using PELVARA.Bob.DTO.Product;
using PELVARA.Bob.DTO.Swish;
using Xunit;
using Operator = PELVARA.Bob.DTO.ProductDefinitions.Operator;

namespace PELVARA.Tests.Libraries;

/// <summary>
/// The back-office rules of PELVARA.Bob.DTO (signing header, product and zone helpers, validation).
/// </summary>
public class BobDtoTests
{
    private static readonly Guid Device = Guid.Parse("11111111-2222-3333-4444-555555555555");
    private static readonly Guid Salt = Guid.Parse("66666666-7777-8888-9999-000000000000");

    /// <summary>
    /// True only when the result is ValidationResult.Success; the bare context gives the attribute
    /// a display name for any error message.
    /// </summary>
    private static bool Valid(ValidationAttribute attribute, object? value) =>
        attribute.GetValidationResult(value, new ValidationContext(new object()) { DisplayName = "x" }) == ValidationResult.Success;

    [Fact]
    public void BackOfficeHelpers_BuildSigningStringFareCategoriesAndZones()
    {
        var header = new SignableHeaderV1 { DeviceId = Device, Salt = Salt, AppVersion = SignableHeaderV1.AppVersionFromString("2.3.4"), IssuedAt = 1700000000 };

        Assert.True(header.Validate());
        // The string starts with header version 1, then the version bytes parsed from "2.3.4",
        // device, salt and issue time.
        Assert.Equal($"1.2.3.4.{Device}.{Salt}.1700000000", header.Signature());
        // Two payment flags times two discount flags give four codes, expected in a fixed order
        // rather than the order the flags are combined.
        Assert.Equal(new[] { "pc-a:dc-bas", "pc-a:dc-xt6", "pc-f:dc-bas", "pc-f:dc-xt6" },
            ProductHelper.GetFareCategories(PaymethodFlags.AppTravelFund_bit | PaymethodFlags.AppCreditCard_bit, DiscountCategoryFlags.XT6_bit | DiscountCategoryFlags.Base_bit));
        Assert.Equal(Operator.XT, Zone.XT6.Operator());
        Assert.Equal("LAN", Zone.XT6.ToShortCode());
        Assert.Equal("Zone 3", Zone.UL3.ToFullName("en-GB"));
        Assert.True(Valid(new CustomEmailAddressAttribute(), "a@b"));
        Assert.False(Valid(new CustomEmailAddressAttribute(), "a@@b"));
    }

    [Fact]
    public void SignableHeaderV2_PutsBearerBetweenDeviceAndSalt()
    {
        var header = new SignableHeaderV2 { DeviceId = Device, Salt = Salt, AppVersion = new byte[] { 2, 3, 4 }, IssuedAt = 5, Bearer = "tok" };

        // Bytes 2, 3, 4 follow the leading version 2, so the string starts 2.2.3.4.
        Assert.Equal($"2.2.3.4.{Device}.tok.{Salt}.5", header.Signature());
    }

    [Fact]
    public void ValidationAttributes_AcceptInclusiveBoundsOnly()
    {
        var money = new MoneyRangeAttribute();
        Assert.True(Valid(money, 0) && Valid(money, 1999900));
        // Both bounds are inclusive; one step past either, or null, fails.
        Assert.False(Valid(money, -1) || Valid(money, 1999901) || Valid(money, null));

        var bearer = new BearerTokenFormatAttribute();
        Assert.True(Valid(bearer, new string('t', 4)) && Valid(bearer, new string('t', 64)));
        // Three characters is too short, and an array fails when one element is 65 characters.
        Assert.False(Valid(bearer, "ttt") || Valid(bearer, new[] { "tttt", new string('t', 65) }));
    }

    [Fact]
    public void SwishCreatePaymentResponse_SendsTheTokenUnderPaymentRequestToken()
    {
        var response = new SwishCreatePaymentResponseV2("c1", "t1");

        // The second constructor argument must appear under this name with either serializer.
        Assert.Equal("t1", JsonDocument.Parse(JsonSerializer.Serialize(response)).RootElement.GetProperty("paymentRequestToken").GetString());
        Assert.Equal("t1", (string?)JObject.FromObject(response)["paymentRequestToken"]);
    }
}
