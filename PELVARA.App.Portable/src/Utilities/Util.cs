using System;
using System.Text;

namespace PELVARA.App.Portable.Utilities
{
    public static class Util
    {

        /// <summary>
        /// Encod a text value from text to base64
        /// </summary>
        /// <param name="plainText"></param>
        /// <returns></returns>
        public static string Base64Encode(string plainText)
        {
            // For example, "ab" becomes bytes 61 62 and encodes to "YWI=".
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

    }
}
