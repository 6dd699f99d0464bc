using PELVARA.Bob.DTO.Ticket;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// A traveller category and how many of it a ticket or subscription covers.
    /// </summary>
    public class TravellerPresentation
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Count { get; set; }
        public int IconId { get; set; }

        public static explicit operator TravellerPresentation(TravellerPresentationV2 json)
        {
            if (json == null) return null;
            return new TravellerPresentation { Id = json.Id, Name = json.Name, Count = json.Count, IconId = json.IconId };
        }
    }
}
