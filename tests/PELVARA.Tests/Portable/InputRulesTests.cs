/*
 * Checks the input checks of InputValidation: e-mail, digits-only numbers and hospital codes. It
 * also checks the explicit conversion from the API's StopPointV3 to JourneyPoint.
 */
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Errors;
using Xunit;

namespace PELVARA.Tests.Portable;

/// <summary>
/// Input the user types (e-mail, number, personal number as hospital code) and points taken
/// from the API.
/// </summary>
public class InputRulesTests
{
    [Fact]
    public void RequiredEmail_MustBeAnAddress()
    {
        Assert.True(InputValidation.ValidateEmail("anna@example.se", required: true));
        Assert.False(InputValidation.ValidateEmail("anna.example.se", required: true));
        // An empty string fails when the address is required.
        Assert.False(InputValidation.ValidateEmail("", required: true));
    }

    [Fact]
    public void Number_MustBeDigitsOnly()
    {
        Assert.True(InputValidation.ValidateNumber("0701234567"));
        // A hyphen is enough to fail, so only digits are accepted.
        Assert.False(InputValidation.ValidateNumber("070-123"));
    }

    [Fact]
    public void HospitalCode_IsAPersonalNumberWithValidCheckDigit()
    {
        // A ten-digit number with a hyphen comes back as twelve digits with the century 19 added
        // and the hyphen removed. Its Luhn digit checks out: the first nine digits weighted
        // 2,1,2,1,… give 7+1+2+2+2+8+9+8+5 = 44, so the check digit is 6.
        Assert.True(InputValidation.ValidateHospitalCode("811218-9876", out var normalized));
        Assert.Equal("198112189876", normalized);
        // Changing only the last digit to 5 breaks the Luhn check, so the code is rejected.
        Assert.False(InputValidation.ValidateHospitalCode("811218-9875", out _));
    }

    [Fact]
    public void StopPointType_MapsToTheSameJourneyPointType()
    {
        // The explicit cast is the conversion under test. The assertions below show that it keeps
        // the Id and maps the enum value by name.
        var point = (JourneyPoint)new StopPointV3 { Id = 12, Name = "Here", Type = StopPointType.CensoredPoint, Coordinate = new CoordinateV2(59.3, 18.0) };

        Assert.Equal(JourneyPointType.CensoredPoint, point.Type);
        Assert.Equal(12, point.Id);
        // This only checks that the errorUnknown resource string loads and is not empty.
        Assert.False(string.IsNullOrEmpty(Strings.errorUnknown));
    }
}
