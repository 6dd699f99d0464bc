using PELVARA.App.Portable.Models;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.App.Portable.Helpers;

/// <summary>
/// Short texts built from a purchase's travellers and zones.
/// </summary>
public static class TextGeneratorHelper
{
    /// <summary>
    /// "2 Adult, 1 Child" for the categories with travellers, in their order; totalTravellers
    /// is their sum. With no travellers the text asks to choose some, unless placeholderWhenEmpty
    /// is false (then it is empty).
    /// </summary>
    public static string GetTravellerCategorySummary(out int totalTravellers, IEnumerable<TravellerItemModel> travellers, bool placeholderWhenEmpty = true)
    {
        var chosen = (travellers ?? Enumerable.Empty<TravellerItemModel>()).Where(t => t.NumberOfTravellers > 0).ToList();
        totalTravellers = chosen.Sum(t => t.NumberOfTravellers);

        if (totalTravellers == 0)
            return placeholderWhenEmpty ? Strings.SharedChoosetravellerButton : string.Empty;

        return string.Join(", ", chosen.Select(t => $"{t.NumberOfTravellers} {t.TravellerCategory?.Name}"));
    }

    /// <summary>
    /// "Zones: A, B" with the zones' codes.
    /// </summary>
    public static string ToZoneCodestringWithTitle(IList<ZonePresentationV2> zones)
    {
        var codes = string.Join(", ", (zones ?? new List<ZonePresentationV2>()).Select(z => z.ZoneCode));
        return $"{Strings.SharedZonesLabel}: {codes}";
    }
}
