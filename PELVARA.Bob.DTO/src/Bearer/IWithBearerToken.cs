/*
 * Marks a type as carrying a settable bearer token string.
 */
namespace PELVARA.Bob.DTO.Bearer
{
    public interface IWithBearerToken
    {
        string BearerToken { get; set; }
    }
}
