/*
 * TicketMachine is 0 and Store 1, the same numbers as in InfoPointType.
 */
namespace PELVARA.Api.DTO
{
    public enum RetailerType
    {
        TicketMachine = 0,
        Store
    }
}
