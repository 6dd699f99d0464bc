/*
 * Capture states numbered 1 and 2, so the default 0 is unnamed.
 */
namespace PELVARA.Bob.DTO.Ticket
{
    public enum PaymentCaptureStatus
    {
        Captured = 1,
        NotCaptured = 2
    }
}
