namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// A kind of traveller a product can be bought for (adult, youth, ...).
    /// </summary>
    public class TravellerCategory
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int IconId { get; set; }
        public string Description { get; set; }

        public static explicit operator TravellerCategory(Bob.DTO.BellaProduct.TravellerCategory json)
        {
            if (json == null) return null;
            return new TravellerCategory { Id = json.Id, Name = json.Name, IconId = json.IconId, Description = json.Description };
        }
    }
}
