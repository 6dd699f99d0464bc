/*
 * Marks a type as carrying a settable device id string.
 */
namespace PELVARA.Bob.DTO.Ticket
{
    public interface IWithDeviceId
    {
        string DeviceId { get; set; }
    }
}
