using System;

namespace PELVARA.Api.DTO.User
{
    /// <summary>
    /// Specifies what tickets to be returned.
    /// </summary>
    [Obsolete("This has been deprecated")]
    public enum TicketFilter
    {
        /// <summary>
        /// Include all valid tickets.
        /// </summary>
        All,

        /// <summary>
        /// Include all active tickets. 
        /// </summary>
        Active,

        /// <summary>
        /// Include all auto activated tickets.
        /// </summary>
        Activated,

        /// <summary>
        /// Include all non-activated tickets.
        /// </summary>
        NonActivated
    }
}
