namespace PELVARA.App.Portable.Business.Interfaces
{
    /// <summary>
    /// An error that can be shown to the user.
    /// </summary>
    public interface IError
    {
        string Message { get; }
    }
}
