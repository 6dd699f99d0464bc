namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    /// <summary>
    /// A ticket card that redraws on its own timer; the carousel adapter starts and stops the
    /// timers of its cards as the tab is shown and hidden.
    /// </summary>
    public interface ITimedTicket
    {
        void StartTimer();

        void StopTimer();
    }
}
