/*
 * Applies the same syntax check and century normalization as HospitalValidationCodeUtil, and also
 * verifies the Luhn check digit. TryNormalize validates the syntax, then normalizes, then runs the
 * checksum on the result. IsValid exposes TryNormalize through IHospitalValidationService.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using PELVARA.Api.Common.Interfaces;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.Api.Common.Utilities;

public class SocialSecurityNumberUtil : IHospitalValidationService
{
    public static bool TryNormalize(string input,
                                    out string normalizedSSNumber)
    {
        normalizedSSNumber = string.Empty;

        bool isValid;

        var isValidSyntax = ValidateSSNSyntax(input);

        if (isValidSyntax)
        {
            normalizedSSNumber = NormalizeSSN(input);
        }

        // The checksum runs only on all-numeric results. A number with letters in its last four
        // characters skips the checksum and still counts as valid.
        if (normalizedSSNumber.All(char.IsNumber) &&
            isValidSyntax)
        {
            // Substring(2) drops the two-character century prefix, so the check covers ten digits
            // for a twelve-character result.
            isValid = LuhnCalculationsUtil
                         .CheckLuhn(normalizedSSNumber.Substring(2));
        }
        else
        {
            isValid = true;
        }

        return isValidSyntax &&
               isValid;
    }

    private static bool ValidateSSNSyntax(string ssn)
    {
        var regex = new Regex(@"^\d{6,8}[\+-]?[0-9a-z]{4}$", RegexOptions.IgnoreCase);
        return regex.IsMatch(ssn);
    }

    private static string NormalizeSSN(string ssnInput)
    {
        var result = ssnInput;
        var isPlus = ssnInput.Contains("+");

        result = result.Replace("-", "").Replace("+", "");

        if (result.Length == 10)
        {
            // The year comes from this helper's adjusted UTC value rather than the local clock.
            // For example, in 2024 the input "850101+1234" becomes "188501011234".
            var d = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            var century = int.Parse(d.Year.ToString().Substring(0, 2));
            var lastTwoDigitsOfCentury = int.Parse(d.Year.ToString().Substring(2, 2));



            var inputLastTwoDigitsOfYear = int.Parse(result.Substring(0, 2));

            if (inputLastTwoDigitsOfYear > lastTwoDigitsOfCentury)
                century--;
            if (isPlus)
                century--;

            result = $"{century}{result}";
        }

        return result;

    }

    public bool IsValid(string input, out string normalizedSSNumber)
    {
        return TryNormalize(input, out normalizedSSNumber);
    }
}
