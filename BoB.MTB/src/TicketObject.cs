/*
 * Declares an empty ticket object type with only a parameterless constructor.
 */
namespace BoB.MTB
{
    public class TicketObject
    {
        public TicketObject()
        {
        }
    }
}
