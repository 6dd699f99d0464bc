using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
    /// <summary>
    /// Priority of the displayed information.
    /// </summary>
    public enum JourneyInformationPriority
    {
        /// <summary>
        /// Low is 0, so an unset priority reads as Low.
        /// </summary>
        Low = 0,
        High
    }
}
