/*
 * Obsolete data contract that returns a FavoriteInfoRequestV3 together with a list of JourneyV4
 * entries and a BackendError, each sent under the camel-case key set on its DataMember.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PELVARA.Api.DTO.Error;

namespace PELVARA.Api.DTO.Journey {
    [Obsolete("This has been deprecated.")]
    [DataContract]
    public class FavoriteInfoRequestWithJourneys {
        [DataMember(Name="favoriteInfoRequest")]
        public FavoriteInfoRequestV3 FavoriteInfoRequest { get; set; }

        [DataMember(Name = "error")]
        public BackendError Error { get; set; }

        [DataMember(Name="journeys")]
        public IList<JourneyV4> Journeys { get; set; }
    }
}
