namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// The name under which the operations reach the settings: <c>Business.Entities.Constants.Instance</c>
    /// is <see cref="PELVARA.App.Portable.Constants.Instance"/>; this class holds nothing of its own.
    /// </summary>
    public abstract class Constants : PELVARA.App.Portable.Constants
    {
        private Constants()
        {
        }
    }
}
