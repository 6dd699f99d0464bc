using PELVARA.App.Portable.Business.Interfaces;
using PredefinedType = PELVARA.Bob.DTO.PredefinedProduct.PredefinedType;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// The voucher-code entry among the special tickets; choosing it opens the voucher card.
    /// </summary>
    public class VoucherPresentation : IPredefinedPresentation
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Description { get; set; }
        public int IconId { get; set; }
        public int Sort { get; set; }
        public PredefinedType Type { get; set; }
        public bool IsGroup => false;
    }
}
