/*
 * Ticket event outcomes, Success at 0 and failure kinds 1 to 9; same members as
 * TicketingEventStatus.
 */
namespace PELVARA.Bob.DTO.TicketEvent
{
    public enum TicketEventStatus
    {
        Success = 0,
        OtherFailure,
        Spatial,
        Time,
        DeviceHeader,
        IssuerSignature,
        DeviceSignature,
        Blacklist,
        Passback,
        Fraud
    }
}
