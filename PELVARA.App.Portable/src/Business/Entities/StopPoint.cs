using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// A stop or point where a journey or route link starts or ends.
    /// </summary>
    public class StopPoint
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Area { get; set; }
        public StopPointType Type { get; set; }
        public Coordinate Coordinate { get; set; }

        public static explicit operator StopPoint(StopPointV3 json)
        {
            if (json == null) return null;
            return new StopPoint
            {
                Id = json.Id,
                Name = json.Name,
                Type = json.Type,
                Coordinate = (Coordinate)json.Coordinate,
            };
        }
    }
}
