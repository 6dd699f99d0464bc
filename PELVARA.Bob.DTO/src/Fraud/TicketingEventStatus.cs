/*
 * Ticketing event outcomes, Success at 0 and failure kinds 1 to 9; same members as
 * TicketEventStatus.
 */
namespace PELVARA.Bob.DTO.Fraud
{
    public enum TicketingEventStatus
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
