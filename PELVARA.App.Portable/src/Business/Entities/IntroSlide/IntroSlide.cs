/*
 * Holds the image name, title, text and build number for one intro slide.
 */
namespace PELVARA.App.Portable.Business.Entities.IntroSlide
{
    public class IntroSlide
    {
        public string? ImageName { get; set; }

        public int AddedInBuild { get; set; }

        public string? Title { get; set; }

        public string? Text { get; set; }
    }
}
