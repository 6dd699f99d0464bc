/*
 * Normalises and reads the string Value of an Addon according to its AddonType, which covers
 * Integer and Boolean. Parse problems are reported through AnalyticsHelper and replaced by
 * defaults instead of being thrown to the caller. ParseValue picks ParseIntValue or ParseBoolValue
 * and writes the result back into Value, so afterwards an Integer addon holds plain digits such as
 * "0" and a Boolean addon holds "true" or "false". ParseProperties copies the Integer bounds from
 * the product DTO's property dictionary.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Extensions
{
    /// <summary>
    /// Extension method on addon
    /// </summary>
    public static class AddonExtensions
    {
        /// <summary>
        /// Lower-case literals compared against Value.ToLower(), so "TRUE", "True" and "true" all
        /// match.
        /// </summary>
        private const string TRUE = "true";
        private const string FALSE = "false";
        private const int DEFAULT_INT = 0;

        /// <summary>
        /// Bool extension?
        /// </summary>
        /// <param name="addon"></param>
        /// <returns></returns>
        public static bool IsTrueValue(this Addon addon) => addon.Value.ToLower() == TRUE;

        /// <summary>
        /// Parse the Integer value
        /// </summary>
        /// <param name="addon"></param>
        /// <returns></returns>
        public static int ParseIntValue(this Addon addon)
        {
            // A null or empty Value gives 0 without any analytics report.
            if (string.IsNullOrEmpty(addon.Value))
            {
                return DEFAULT_INT;
            }
            else
            {
                try
                {
                    // Only FormatException is caught below, so a value outside the int range such
                    // as "99999999999" raises OverflowException to the caller.
                    return int.Parse(addon.Value);
                }
                catch (FormatException e)
                {
                    // Non-numeric text such as "abc" is reported and read as 0.
                    AnalyticsHelper.Instance.SendException(typeof(AddonExtensions),
                        $"Error while parsing {addon.Name} (Type {addon.Type}). Value is not a number", e, platform: "ParseIntValue");
                    return DEFAULT_INT;
                }
            }
        }

        /// <summary>
        /// Bool value
        /// </summary>
        /// <param name="addon"></param>
        /// <returns></returns>
        public static bool ParseBoolValue(this Addon addon)
        {
            // Mandatory and selected addons count as true whatever Value holds, so a mandatory
            // addon with Value "false" still returns true.
            if (addon.IsMandatory) return true;
            if (addon.IsSelected) return true;

            if (string.IsNullOrEmpty(addon.Value))
            {
                return false;
            }
            else
            {
                // Text other than true or false in any casing, such as "yes", is reported and then
                // falls through to the comparison below, which yields false.
                if (addon.Value.ToLower() != TRUE && addon.Value.ToLower() != FALSE)
                {
                    AnalyticsHelper.Instance.SendException(typeof(AddonExtensions),
                        $"Error while parsing {addon.Name} (Type {addon.Type}). Value is not true or false",
                        new AddonBoolCantParseException(), platform: "ParseBoolValue");
                }
                return addon.Value.ToLower() == TRUE;
            }
        }

        /// <summary>
        /// Parse the value by his type
        /// </summary>
        /// <param name="addon"></param>
        public static void ParseValue(this Addon addon)
        {
            switch (addon.Type)
            {
                case AddonType.Integer:
                    // Writes the parsed number back, so "abc" and "" both become "0"; types other
                    // than Integer and Boolean keep their Value unchanged.
                    addon.Value = addon.ParseIntValue().ToString();
                    break;

                case AddonType.Boolean:
                    // bool.ToString() gives "True" or "False", which is lowered to match the TRUE
                    // and FALSE constants; a mandatory addon's Value becomes "true" here.
                    addon.Value = addon.ParseBoolValue().ToString().ToLower();
                    break;
            }
        }

        /// <summary>
        /// Should parse the props
        /// </summary>
        /// <param name="addon"></param>
        /// <param name="productAddon"></param>
        public static void ParseProperties(this Addon addon, Bob.DTO.BellaProduct.Addon productAddon)
        {
            // With no properties, MinValue and MaxValue keep whatever they already held.
            if (productAddon.PropertyDictionary == null || productAddon.PropertyDictionary.Count == 0) return;
            if (addon.Type == AddonType.Integer)
            {
                try
                {
                    // Each bound sits in its own try, so a failure on the minimum is reported and
                    // the maximum is still read.
                    addon.MinValue = productAddon.GetValue("MinValueForAddon", 0);
                }
                catch
                {
                    AnalyticsHelper.Instance.SendException(typeof(AddonExtensions), $"Error while parsing PropertyDictionary key: 'MinValueForAddon'. Value was not found in dict.",
                        new AddonCouldNotParseValue(), platform: "ParseProperties");
                }

                try
                {
                    addon.MaxValue = productAddon.GetValue("MaxValueForAddon", 0);
                }
                catch
                {
                    AnalyticsHelper.Instance.SendException(typeof(AddonExtensions), $"Error while parsing PropertyDictionary key: 'MaxValueForAddon'. Value was not found in dict.",
                        new AddonCouldNotParseValue(), platform: "ParseProperties");
                }
            }
        }

        /// <summary>
        /// Returns the opposite text without changing the addon; any value other than "true" in
        /// some casing toggles to "true".
        /// </summary>
        public static string ToggleBoolValue(this Addon addon) => addon.Value.ToLower() == TRUE ? FALSE : TRUE;
    }
}
