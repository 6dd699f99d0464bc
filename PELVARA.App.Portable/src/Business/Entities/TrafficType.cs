using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// A kind of traffic (bus, train, walk ...) and how lines of it are drawn. IconId picks the
    /// icon; the backend's type id serves as the icon id.
    /// </summary>
    public class TrafficType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int IconId { get; set; }
        public bool IsWalk { get; set; }
        public bool IsLocalService { get; set; }
        public bool IsTrackBound { get; set; }
        public bool ShowNameInsteadOfLineNo { get; set; }
        public bool DrawLineNoInCircle { get; set; }
        public bool RouteLinkLineDotted { get; set; }

        public static explicit operator TrafficType(TrafficTypeV2 json)
        {
            if (json == null) return null;
            return new TrafficType
            {
                Id = json.Id,
                Name = json.Name,
                IconId = json.Id,
                IsWalk = json.IsWalk,
                IsLocalService = json.IsLocalService,
                IsTrackBound = json.IsTrackBound,
                ShowNameInsteadOfLineNo = json.ShowNameInsteadOfLineNo,
                DrawLineNoInCircle = json.DrawLineNoInCircle,
                RouteLinkLineDotted = json.RouteLinkLineDotted,
            };
        }
    }
}
