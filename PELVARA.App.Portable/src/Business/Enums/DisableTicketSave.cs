namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// Whether, and why, the buy-ticket card may not save the ticket as a favourite. No lets the
    /// ticket be saved; the other values name where the purchase started. The card explains two
    /// cases (Yes and TripPlanner, its call-trip text), so each other value names one of them.
    /// </summary>
    public enum DisableTicketSave
    {
        No = 0,
        Yes,
        TripPlanner,
        CallTrip = TripPlanner,
        PopularTicket = Yes,
        PredefinedHillerod = Yes
    }
}
