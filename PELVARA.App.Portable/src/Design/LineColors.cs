/*
 * Holds a line's fill and shadow colour strings, filled from JSON through Newtonsoft attributes,
 * and ToString prints both as "Fill: x, Shadow: y".
 */
using Newtonsoft.Json;

namespace PELVARA.App.Portable.Design
{
    public class LineColors
    {
        [JsonProperty]
        public string FillColor { get; set; }
        [JsonProperty]
        public string ShadowColor { get; set; }

        public override string ToString()
        {
            return "Fill: " + FillColor + ", Shadow: " + ShadowColor;
        }
    }
}
