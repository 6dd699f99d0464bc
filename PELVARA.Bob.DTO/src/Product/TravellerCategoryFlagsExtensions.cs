/*
 * Converts traveller category flags to other forms. ToBobString turns exactly one flag into a
 * one-letter code, while ToTravellerCategories splits a combined flag value into a list of
 * TravellerCategory values. They differ on combined input, since only ToTravellerCategories
 * accepts several bits at once.
 */
using System;
using System.Collections.Generic;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Product
{
    public static class TravellerCategoryFlagsExtensions
    {
        /// <summary>
        /// Matches the whole value, so a combination such as Adult_bit | Senior_bit, or any other
        /// unlisted value, reaches default and throws NotImplementedException.
        /// </summary>
        public static string ToBobString(this TravellerCategoryFlags flag)
        {
            switch (flag)
            {
                case TravellerCategoryFlags.Adult_bit: return "a";
                case TravellerCategoryFlags.Youth_bit: return "h";
                case TravellerCategoryFlags.Senior_bit: return "b";
                case TravellerCategoryFlags.Student_bit: return "s";
                
                default: 
                    throw new NotImplementedException($"Undefined traveller category flag: {flag}");
            }
        }

        /// <summary>
        /// Tests each of the four bits on its own and appends matches in the fixed order Adult,
        /// Youth, Senior, Student; for Senior_bit | Adult_bit the result is [Adult, Senior]. A
        /// value with none of these bits gives an empty list, and any other bits are ignored.
        /// </summary>
        public static IEnumerable<TravellerCategory> ToTravellerCategories(this TravellerCategoryFlags flag)
        {
            var result = new List<TravellerCategory>();
            
            if ((flag & TravellerCategoryFlags.Adult_bit) == TravellerCategoryFlags.Adult_bit)
            {
                result.Add(TravellerCategory.Adult);
            }
            
            if ((flag & TravellerCategoryFlags.Youth_bit) == TravellerCategoryFlags.Youth_bit)
            {
                result.Add(TravellerCategory.Youth);
            }
            
            if ((flag & TravellerCategoryFlags.Senior_bit) == TravellerCategoryFlags.Senior_bit)
            {
                result.Add(TravellerCategory.Senior);
            }

            if ((flag & TravellerCategoryFlags.Student_bit) == TravellerCategoryFlags.Student_bit)
            {
                result.Add(TravellerCategory.Student);
            }
            
            return result;
        }
    }
}
