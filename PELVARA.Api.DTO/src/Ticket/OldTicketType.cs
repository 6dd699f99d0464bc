/*
 * Obsolete flat ticket-type contract holding a prepaid price, a travel-fund price and a
 * ticket-type string for each of three groups (youth, adult, Arlanda), along with a name and
 * validity in seconds.
 */
using System;
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.Ticket
{
    /// <summary>
    /// This class is deprecated use the class ExportTicketType instead
    /// </summary>
    [Obsolete("This has been deprecated.")]
    [DataContract]
    public class OldTicketType
    {
        /// <summary>
        /// Property and key names are offset: YouthPrepaidPrice travels as YouthPrice and
        /// YouthTravelFundPrice as YouthPrepaidPrice; the adult and Arlanda pairs follow the same
        /// pattern, matching the mapping ExportTicketType uses.
        /// </summary>
        [DataMember(Name = "YouthPrice")]
        public int YouthPrepaidPrice { get; set; }

        [DataMember(Name = "YouthPrepaidPrice")]
        public int YouthTravelFundPrice { get; set; }

        [DataMember(Name = "YouthTicketType")]
        public string YouthTicketType { get; set; }

        [DataMember(Name = "AdultPrice")]
        public int AdultPrepaidPrice { get; set; }

        [DataMember(Name = "AdultPrepaidPrice")]
        public int AdultTravelFundPrice { get; set; }

        [DataMember(Name = "AdultTicketType")]
        public string AdultTicketType { get; set; }

        [DataMember(Name = "ArlandaPrice")]
        public int ArlandaPrepaidPrice { get; set; }

        [DataMember(Name = "ArlandaPrepaidPrice")]
        public int ArlandaTravelFundPrice { get; set; }

        /// <summary>
        /// Express/travel within zone.   
        /// </summary>
        [DataMember(Name = "ArlandaTicketType")]
        public string ArlandaTicketType { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "ValidSeconds")]
        public int ValidSeconds { get; set; }
    }
}
