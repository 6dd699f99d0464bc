/*
 * Static helpers that check user input: voucher length against configured bounds, email and number
 * format, phone numbers through a remote call, checkbox state, and hospital codes through a shared
 * validation service. Some checks return false on bad input and others throw.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using PELVARA.Api.Common.Interfaces;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.Errors
{
    public static class InputValidation
    {
        /// <summary>
        /// Built during static initialization, so if the factory throws, the first use of the class
        /// fails with a TypeInitializationException.
        /// </summary>
        static IHospitalValidationService _hospitalValidationService = HospitalValidationCodeFactory.GetHospitalValidationService();
        static readonly Regex sWhitespace = new Regex(@"\s+");

        /// <summary>
        /// Inclusive range: with a minimum of 6 and a maximum of 10, lengths 6 to 10 pass. A null
        /// code throws.
        /// </summary>
        public static bool ValidateVoucherCodeLength(string voucherCode) => voucherCode.Length >= Constants.Instance.MinimumVoucherCodeLength && !(voucherCode.Length > Constants.Instance.MaximumVoucherCodeLength);

        public static string ReplaceWhitespace(string input, string replacement)
        {
            return sWhitespace.Replace(input, replacement);
        }

        /// <summary>
        /// When required is false, any value passes, even a malformed one; when required is true,
        /// empty fails and otherwise the IsEmail extension decides.
        /// </summary>
        public static bool ValidateEmail(string email, bool required = false)
        {
            if (!required)
                return true;
            else if (string.IsNullOrEmpty(email) && required)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(email) && !email.IsEmail())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the email check, empty input fails whether or not required is set; otherwise the
        /// IsNumber extension decides.
        /// </summary>
        public static bool ValidateNumber(string number, bool required = false)
        {
            if (string.IsNullOrEmpty(number) && required)
            {
                return false;
            }
            if (string.IsNullOrEmpty(number) || !number.IsNumber())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Empty input returns false without a network call; failures from the remote check reach
        /// the caller.
        /// </summary>
        public static async Task<bool> VerifyPhoneNumber(string phoneNumber, CancellationToken ct)
        {
            if (string.IsNullOrEmpty(phoneNumber))
            {
                return false;
            }

            try
            {
                return await ValidationOperations.VerifyPhoneNumberAsync(phoneNumber, ct).ConfigureAwait(false);
            }
            catch (ServiceCallFailedException e)
            {
                throw e;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Never returns false: an unchecked box throws a ValidationException carrying the
        /// CheckboxNotChecked error.
        /// </summary>
        public static bool ValidateCheckboxChecked(bool isChecked)
        {
            if (!isChecked)
            {
                throw new ValidationException(ValidationError.CheckboxNotChecked);
            }
            return true;
        }

        /// <summary>
        /// Strips all whitespace first, so "AB 12" is checked as "AB12"; output comes from the
        /// service.
        /// </summary>
        public static bool ValidateHospitalCode(string input, out string output)
        {
            return _hospitalValidationService.IsValid(ReplaceWhitespace(input, ""), out output);
        }
    }
}
