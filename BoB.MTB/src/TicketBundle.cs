/*
 * Declares an empty ticket bundle type with only a parameterless constructor.
 */
namespace BoB.MTB
{
    public class TicketBundle
    {
        public TicketBundle()
        {
        }
    }
}
