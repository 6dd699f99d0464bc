using PELVARA.Api.Common.Utilities;

namespace PELVARA.Api.Common.Interfaces
{
    /// <summary>
    /// Chooses the validator for hospital (medical trip) codes, which are Swedish personal
    /// numbers: SocialSecurityNumberUtil, the one that also checks the Luhn digit.
    /// </summary>
    public static class HospitalValidationCodeFactory
    {
        public static IHospitalValidationService GetHospitalValidationService()
        {
            return new SocialSecurityNumberUtil();
        }
    }
}
