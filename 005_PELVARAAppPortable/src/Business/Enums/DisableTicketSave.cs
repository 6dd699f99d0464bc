namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// Whether, and why, the buy-ticket card may not save the ticket as a favourite. No lets the
    /// ticket be saved; the other values name where the purchase started.
    /// </summary>
    public enum DisableTicketSave
    {
        No = 0,
        Yes,
        TripPlanner,
        CallTrip,
        IficationLevel,
        PredefinedHillerod
    }
}
