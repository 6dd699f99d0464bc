/*
 * Describes the device and app build, and flattens them into string pairs keyed by the property
 * names.
 */
using System.Collections.Generic;

namespace PELVARA.App.Portable.Business.Entities
{
    public class DeviceMetadata
    {
        public string ModelName { get; set; }
        public string OS { get; set; }
        public string OSVersion { get; set; }
        public string AppVersionName { get; set; }
        public int AppBuildNo { get; set; }

        /// <summary>
        /// Builds a new dictionary on each call. AppBuildNo is rendered with ToString, and null
        /// string properties go in as null values.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            var properties = new Dictionary<string, string>
            {
                {"ModelName", this.ModelName},
                {"OS", this.OS},
                {"OSVersion", this.OSVersion},
                {"AppVersionName", this.AppVersionName},
                {"AppBuildNo", this.AppBuildNo.ToString()}
            };
            return properties;
        }
    }
}
