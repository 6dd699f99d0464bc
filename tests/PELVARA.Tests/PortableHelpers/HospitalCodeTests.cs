using PELVARA.App.Portable.Errors;
using Xunit;

namespace PELVARA.Tests.PortableHelpers;

/// <summary>
/// A medical trip's hospital code is a personal number, checked with its Luhn digit by the
/// validator HospitalValidationCodeFactory chooses.
/// </summary>
public class HospitalCodeTests
{
    [Fact]
    public void HospitalCode_IsAPersonalNumberWithItsCheckDigit()
    {
        Assert.True(InputValidation.ValidateHospitalCode("19811218-9876", out var normalized));
        Assert.Equal("198112189876", normalized);
        Assert.False(InputValidation.ValidateHospitalCode("19811218-9875", out _));
    }
}
