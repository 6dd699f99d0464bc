namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// When a bought ticket starts. Now, Later and Scheduled keep the values of the API's
    /// ActivationType; Standard is the buy card's name for Later (start now or activate later).
    /// </summary>
    public enum ActivationType
    {
        Now = 1,
        Later = 2,
        Scheduled = 3,
        Standard = Later,
    }
}
