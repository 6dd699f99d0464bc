using PELVARA.Bob.DTO.PredefinedProduct;

namespace PELVARA.App.Portable.Business.Interfaces
{
    /// <summary>
    /// An item of the predefined ticket lists: a product, a group, a hospital or a voucher.
    /// </summary>
    public interface IPredefinedPresentation
    {
        int Id { get; }
        string Title { get; }
        string Subtitle { get; }
        int IconId { get; }
        PredefinedType Type { get; }
        bool IsGroup { get; }
    }
}
