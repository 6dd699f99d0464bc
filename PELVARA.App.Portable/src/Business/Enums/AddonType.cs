namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// How an addon's value is read and edited. Boolean, String and Integer keep the values of the
    /// API's AddonType.
    /// </summary>
    public enum AddonType
    {
        Boolean = 1,
        String = 2,
        Integer = 3,
        Number = 4,
        QrCodeText = 5,
    }
}
