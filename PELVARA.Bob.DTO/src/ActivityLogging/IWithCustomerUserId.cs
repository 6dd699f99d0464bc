/*
 * Marks a type as carrying a settable integer customer user id.
 */
namespace PELVARA.Bob.DTO.ActivityLogging
{
    public interface IWithCustomerUserId
    {
        int CustomerUserId { get; set; }
    }
}
