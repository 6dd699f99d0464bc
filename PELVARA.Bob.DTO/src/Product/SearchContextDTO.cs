/*
 * Marked obsolete. It carries an operator, zone, product category, traveller category and price
 * regulator ids, all as integers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Product
{
    [System.Obsolete]
    [DataContract]
    public class SearchContextDTO
    {
        /// <summary>
        /// DataMember has no Name here, so each member serializes under its property name.
        /// </summary>
        [DataMember]
        public int OperatorId { get; set; }

        [DataMember]
        public IList<int> ZoneIds { get; set; }

        [DataMember]
        public int ProductCategoryId { get; set; }

        [DataMember]
        public int TravellerCategoryId { get; set; }

        [DataMember]
        public IList<int> PriceRegulatorIds { get; set; }
    }
}
