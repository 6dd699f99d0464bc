namespace PELVARA.App.Portable.Models
{
    /// <summary>
    /// The values of <see cref="ServiceInformationModel.Priority"/>; a notice of High priority is
    /// shown with a warning style.
    /// </summary>
    public enum ServiceInformationModelPriority
    {
        Normal = 0,
        High = 1
    }
}
