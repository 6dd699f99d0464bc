/*
 * Bearer kinds numbered 1 to 4, so the default 0 is unnamed.
 */
namespace PELVARA.Bob.DTO.Bearer
{
    public enum BearerType
    {
        Virtual = 1,
        App = 2,
        TravelCard = 3,
        Placejar = 4
    }
}
