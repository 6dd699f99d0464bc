/*
 * Turns a bool into display text: true gives "Ja", false "Nej".
 */
namespace PELVARA.Bob.DTO.Extensions
{
    public static class ActivityResponseItemExtensions
    {
        public static string ToPrettyString(this bool value)
        {
            return value ? "Ja" : "Nej";
        }
    }
}
