namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// How a ticket is shown; the value doubles as the ticket carousel's view type.
    /// </summary>
    public enum TicketStatus
    {
        Active,
        Inactive,
        Scheduled,
        MultipleActivation,
        Blacklisted,
    }
}
