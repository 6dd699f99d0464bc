/*
 * Reports the outcome in one bool, which is false when unset.
 */
namespace PELVARA.Bob.DTO.Bearer
{
    public class ClaimBearerResponse
    {
        public bool Claimed { get; set; }
    }
}
