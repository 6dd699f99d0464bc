namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// The unit a subscription's validity is counted in. The subscription view names the type
    /// (as an alias); it reads none of its values.
    /// </summary>
    public enum Unit
    {
    }
}
