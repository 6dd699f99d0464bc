/*
 * A predefined entry that stands for a group rather than a product. It shares
 * IPredefinedPresentation with PredefinedProduct, so callers can tell the two apart through
 * IsGroup.
 */
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.Bob.DTO.PredefinedProduct;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.App.Portable.Business.Entities
{
    public class PredefinedGroup : IPredefinedPresentation
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Description { get; set; }
        public int IconId { get; set; }
        public int ImageId { get; set; }
        public int Sort { get; set; }
        /// <summary>
        /// Fixed to true for every group, while PredefinedProduct always reports false.
        /// </summary>
        public bool IsGroup => true;
        public PredefinedType Type { get; set; }
    }
}
