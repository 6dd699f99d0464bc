/*
 * Intro slide content with image name, title, text and an AddedInBuild number, each property
 * marked for Newtonsoft.Json serialization.
 */
using Newtonsoft.Json;

namespace PELVARA.App.Portable.Business.Entities
{
    public class IntroSlide
    {
        [JsonProperty]
        public string ImageName { get; set; }
        [JsonProperty]
        public int AddedInBuild { get; set; }
        [JsonProperty]
        public string Title { get; set; }
        [JsonProperty]
        public string Text { get; set; }
    }
}
