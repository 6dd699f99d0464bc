/*
 * The four display texts of a deviation, all nullable, with no serialization attributes.
 */
namespace PELVARA.Api.DTO.Deviation
{
    public class DeviationPresentation
    {
        public string? Header { get; set; }
        public string? Summary { get; set; }
        public string? Details { get; set; }
        public string? ShortText { get; set; }
    }
}
