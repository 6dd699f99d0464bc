namespace PELVARA.Api.Common.Interfaces
{
    /// <summary>
    /// Checks a hospital (medical trip) code; output is the code in its normalised form.
    /// </summary>
    public interface IHospitalValidationService
    {
        bool IsValid(string input, out string output);
    }
}
