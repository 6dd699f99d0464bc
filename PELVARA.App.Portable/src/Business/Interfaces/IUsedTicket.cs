namespace PELVARA.App.Portable.Business.Interfaces
{
    /// <summary>
    /// A ticket listed among the used ones: an expired BellaTicket or a SentTicket.
    /// </summary>
    public interface IUsedTicket
    {
    }
}
