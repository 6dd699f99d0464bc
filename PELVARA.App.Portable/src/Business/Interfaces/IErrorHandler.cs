namespace PELVARA.App.Portable.Business.Interfaces
{
    /// <summary>
    /// Marks a class that handles the app's errors.
    /// </summary>
    public interface IErrorHandler
    {
    }
}
