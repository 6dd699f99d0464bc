/*
 * A prioritized message text; no attributes fix its wire names.
 */
namespace PELVARA.Api.DTO.Journey
{
  public class JourneyInformationMessage
  {
    public JourneyInformationPriority Priority { get; set; }
    public string Message { get; set; }
  }
}
