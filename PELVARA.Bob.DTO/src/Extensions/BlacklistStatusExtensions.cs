/*
 * Maps a ticket event action status to a short Swedish display label. Five statuses get their own
 * label, and every other value falls through to one default label.
 */
using PELVARA.Bob.DTO.TicketEvent;

namespace PELVARA.Bob.DTO.Extensions
{
  public static class BlacklistStatusExtensions
  {
        public static string ToFriendlySwedishString(this TicketEventActionStatus status)
        {
            switch (status)
            {
                case TicketEventActionStatus.CustomerBlacklisted:
                    return "Användare spärrad";
                case TicketEventActionStatus.CustomerWhitelisted:
                    return "Användare återaktiverad";
                case TicketEventActionStatus.TicketBlacklisted:
                    return "Biljett spärrad";
                case TicketEventActionStatus.TicketWhitelisted:
                    return "Biljett återaktiverad";
                case TicketEventActionStatus.Deferred:
                    return "Ignorerad";
                // Any status not matched above, including a numeric value cast to the enum that
                // has no named member, is shown as "Misstänkt".
                default:
                    return "Misstänkt";
            }
        }
    }
}
