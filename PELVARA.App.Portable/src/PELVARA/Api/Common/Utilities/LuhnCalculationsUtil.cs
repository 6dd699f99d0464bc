/*
 * Verifies a Luhn (mod 10) check digit. The public CheckLuhn turns each character into an integer,
 * treats the last one as the check digit, and compares it with the digit ComputeLuhn derives from
 * the digits before it.
 */
using System.Collections.Generic;
using System.Linq;

namespace PELVARA.Api.Common.Utilities
{
    public class LuhnCalculationsUtil
    {
        public static bool CheckLuhn(string numberString)
        {
            return CheckLuhn(numberString.Select(c => c - '0').ToList());
        }

        private static bool CheckLuhn(IList<int> digits)
        {
            // An empty string makes Last throw.
            return digits.Last() == ComputeLuhn(digits.Take(digits.Count - 1).ToList());
        }

        private static int ComputeLuhn(IList<int> digits)
        {
            var skip = 0;

            var lengthMod = digits.Count % 2;

            var i = digits.Sum(d =>
                                   {
                                       int result;
                                       var num = skip++;

                                       // Every other digit is doubled, counting from the rightmost
                                       // payload digit, which is always doubled. For "7992739871"
                                       // the sum is 67 and 67 % 10 is 7, so the expected check
                                       // digit is 10 - 7 = 3.
                                       if (num % 2 != lengthMod)
                                       {
                                           num = d * 2;

                                           result = num.ToString().Sum(c => c - '0');
                                       }
                                       else
                                       {
                                           result = d;
                                       }

                                       return result;
                                   }) % 10;

            return i > 0 ? 10 - i : 0;
        }
    }
}
