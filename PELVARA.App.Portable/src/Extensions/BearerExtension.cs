/*
 * Converts a Bearer to and from a single string of the user ID and token separated by one space.
 */
using System;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Extensions
{
    public static class BearerExtension
    {
        public static string ConvertBearerToString(this Bearer bearer)
        {
            return bearer.UserID +" "+ bearer.Token;
        }
        public static Bearer ConvertStringToBearer(this string? bearerString)
        {
            // Only the first two space-separated pieces are read, so the string must hold at least
            // one space, and any text after a second space is not used.
            var split = bearerString.Split(" ");
            return new Bearer(split[0], split[1]);
        }
    }
}
