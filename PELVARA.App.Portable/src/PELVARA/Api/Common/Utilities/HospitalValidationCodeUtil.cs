/*
 * Checks that an identity-number string has the expected shape and, if it does, returns it without
 * separators. Ten-character forms also get a two-digit century prefix worked out from the current
 * local year. No checksum is verified here.
 */
using System;
using System.Text.RegularExpressions;
using PELVARA.Api.Common.Interfaces;

namespace PELVARA.Api.Common.Utilities
{
    public class HospitalValidationCodeUtil : IHospitalValidationService
    {
        private static bool ValidateSSNSyntax(string ssn)
        {
            // Accepts 6 to 8 digits, then an optional single + or -, then four digits or letters
            // of either case. Once the separator is stripped, the length is 10, 11 or 12.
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
                var d = DateTime.Now;
                var century = int.Parse(d.Year.ToString().Substring(0, 2));
                var lastTwoDigitsOfCentury = int.Parse(d.Year.ToString().Substring(2, 2));



                var inputLastTwoDigitsOfYear = int.Parse(result.Substring(0, 2));

                // For example, in 2024 the input "850101-1234" has 85 > 24, so the century becomes
                // 19 and the result is "198501011234". A + lowers the century once more, to 18.
                if (inputLastTwoDigitsOfYear > lastTwoDigitsOfCentury)
                    century--;
                if (isPlus)
                    century--;

                result = $"{century}{result}";
            }

            return result;

        }

        public bool IsValid(string input, out string output)
        {
            var isValid = false;
            output = string.Empty;

            var isValidSyntax = ValidateSSNSyntax(input);

            if (isValidSyntax)
            {
                // On failed syntax the output stays empty, and the method returns true exactly
                // when the regex matched.
                output = NormalizeSSN(input);
                isValid = true;
            }

            return isValidSyntax && isValid;
        }
    }
}
