using System.Collections.Generic;
using System.Linq;
using IntroSlideEntity = PELVARA.App.Portable.Business.Entities.IntroSlide;

namespace PELVARA.App.Portable.Helpers.IntroSlide
{
    /// <summary>
    /// The intro slides. A new user sees every slide; a user who upgrades sees the slides added in
    /// a later build than the one last started. ImageName names a drawable, Title and Text name
    /// entries of <see cref="Strings"/>.
    /// </summary>
    public static class IntroSlides
    {
        public static List<IntroSlideEntity> NewUserSlides { get; } = new List<IntroSlideEntity>
        {
            Slide("intro_slide_welcome", 1, "IntroSlideWelcomeTitle", "IntroSlideWelcomeText"),
            Slide("intro_slide_tickets", 1, "IntroSlideTicketsTitle", "IntroSlideTicketsText"),
            Slide("intro_slide_travel", 2, "IntroSlideTravelTitle", "IntroSlideTravelText"),
            Slide("intro_slide_favorites", 3, "IntroSlideFavoritesTitle", "IntroSlideFavoritesText"),
        };

        /// <summary>
        /// The slides that present a feature, each with the build it came in; the welcome slide
        /// is for new users only.
        /// </summary>
        public static List<IntroSlideEntity> PreviousUserSlides { get; } = NewUserSlides.Skip(1).ToList();

        /// <summary>
        /// True when a slide for upgrading users was added in a build after the given one.
        /// </summary>
        public static bool IsNewSlidesAddedSince(int build)
        {
            return PreviousUserSlides.Any(s => s.AddedInBuild > build);
        }

        private static IntroSlideEntity Slide(string imageName, int addedInBuild, string title, string text)
        {
            return new IntroSlideEntity { ImageName = imageName, AddedInBuild = addedInBuild, Title = title, Text = text };
        }
    }
}
