namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// When a bought ticket starts. Now, Later and Scheduled keep the values of the API's
    /// ActivationType; Standard is the product's own default start.
    /// </summary>
    public enum ActivationType
    {
        Standard = 0,
        Now = 1,
        Later = 2,
        Scheduled = 3,
    }
}
