namespace PELVARA.App.Portable.Helpers.IntroSlide
{
    /// <summary>
    /// Reads the text of a slide, whose Title and Text hold the names of entries in
    /// <see cref="Strings"/>.
    /// </summary>
    public static class SlideTextExtensions
    {
        /// <summary>
        /// The localized text stored under the key, or the key itself when no entry has that name.
        /// </summary>
        public static string GetString(this string key)
        {
            if (string.IsNullOrEmpty(key)) return string.Empty;
            return Strings.ResourceManager.GetString(key, Strings.Culture) ?? key;
        }
    }
}
