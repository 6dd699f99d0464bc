using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// An information message shown on a journey's description, ordered by Priority.
    /// </summary>
    public class JourneyDescriptionInfoMessage
    {
        public JourneyInformationPriority Priority { get; set; }
        public string Message { get; set; }

        public static explicit operator JourneyDescriptionInfoMessage(JourneyInformationMessage json)
        {
            if (json == null) return null;
            return new JourneyDescriptionInfoMessage { Priority = json.Priority, Message = json.Message };
        }
    }
}
