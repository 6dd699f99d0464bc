/*
 * Information is 0, and Disturbance, numbered implicitly, follows as 1.
 */
namespace PELVARA.Api.DTO
{
    public enum TrafficInformationType
    {
        Information=0,
        Disturbance
    }
}
