/*
 * Pairs a traveller category with a count of travellers in it. Two explicit casts build one from
 * TravellerPresentationV2 or TravellerPresentation, copying icon id, id, name and count, and
 * setting the category description to an empty string.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.Bob.DTO.Ticket;

namespace PELVARA.App.Portable.Models;

public class TravellerItemModel
{
    public TravellerItemModel(TravellerCategory travellerCategory, int numberOfTravellers)
    {
        TravellerCategory = travellerCategory;
        NumberOfTravellers = numberOfTravellers;
    }

    public TravellerCategory TravellerCategory { get; set; }

    public int NumberOfTravellers { get; set; }

    /// <summary>
    /// Each cast creates a new TravellerCategory object, so the result shares no category instance
    /// with any other item.
    /// </summary>
    public static explicit operator TravellerItemModel(TravellerPresentationV2 presentation)
    {
        var model = new TravellerItemModel(new TravellerCategory
        {
            Description = "",
            IconId = presentation.IconId,
            Id = presentation.Id,
            Name = presentation.Name
        }, presentation.Count);

        return model;
    }

    public static explicit operator TravellerItemModel(TravellerPresentation presentation)
    {
        var model = new TravellerItemModel(new TravellerCategory
        {
            Description = "",
            IconId = presentation.IconId,
            Id = presentation.Id,
            Name = presentation.Name
        }, presentation.Count);

        return model;
    }
}
