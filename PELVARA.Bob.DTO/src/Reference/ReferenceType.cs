/*
 * Reference kinds; Unknown is 0, so an unset value reads as Unknown.
 */
namespace PELVARA.Bob.DTO.Reference
{
    public enum ReferenceType
    {
        Unknown = 0,
        NetsTransaction = 1,
        NetsOrder = 2,
        TicketOrder = 3,
        Raw = 4,
        SwishTransaction = 5
    }
}
