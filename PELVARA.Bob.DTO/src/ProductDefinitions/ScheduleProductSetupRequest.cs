using System;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    [DataContract]
    public class ScheduleProductSetupRequest
    {
        [DataMember(Name = "setupId")]
        public int SetupId { get; set; }

        /// <summary>
        /// The trailing comment gives the rule that null means the setup takes effect at once.
        /// </summary>
        [DataMember(Name = "scheduleTime")]
        public DateTimeOffset? ScheduleTime { get; set; } //Set to null -> set this product config to in effect NOW
    }
}
