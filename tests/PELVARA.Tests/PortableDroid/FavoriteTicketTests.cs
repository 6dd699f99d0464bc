/*
 * Checks FavoriteTicketHelper's lookup of saved ticket favourites. A buy-card model is first
 * looked up unsaved and then stored under a name. Only the same product, traveller counts and
 * traffic types find it again; any difference returns a new entry with Id 0. The favourite is
 * deleted in a finally block, and the last assertion shows that it is gone.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using PELVARA.Bob.DTO.Zones;
using Xunit;

namespace PELVARA.Tests.PortableDroid;

/// <summary>
/// A ticket chosen on the buy card is found again as the saved favourite with the same
/// choices, after a round trip through the database.
/// </summary>
public class FavoriteTicketTests
{
    private static readonly TravellerCategory Adult = new() { Id = 1, Name = "Adult" };
    private static readonly TravellerCategory Child = new() { Id = 2, Name = "Child" };

    /// <summary>
    /// Builds a buy-card model for one product category with two traveller categories and the fixed
    /// zones 3 and 4. Only the category id and the traveller counts vary between calls.
    /// </summary>
    private static BuyTicketModel Choose(int productCategoryId, int adults, int children = 0)
    {
        var category = new BuyableProductCategory
        {
            ProductCategory = new ProductCategory { Id = productCategoryId, Name = "Single", IconId = 2, TravellerLimit = 10, MaxNumberOfTravellersPerCategory = 10 },
            TravellerCategories = new List<TravellerCategory> { Adult, Child },
            Paymethods = new List<Paymethod> { Paymethod.Swish },
            ActivationTypes = new List<ActivationType> { ActivationType.Now },
            Addons = new List<Addon>(),
        };
        var zones = new List<ZonePresentationV2> { new() { ZoneId = 3, ZoneCode = "A" }, new() { ZoneId = 4, ZoneCode = "B" } };
        var model = new BuyTicketModel(category, zones);
        model.SetTravellers(new List<TravellerItemModel> { new(Adult, adults), new(Child, children) }, false);
        return model;
    }

    [Fact]
    public async Task SavedFavourite_IsFoundAgainForTheSameChoices_OnlyThose()
    {
        // A random large category id keeps this favourite apart from any others the helper's
        // shared storage already holds.
        var productCategoryId = Random.Shared.Next(100_000, int.MaxValue);
        var helper = FavoriteTicketHelper.Instance;

        // Nothing is stored yet, so the helper returns a new, unsaved entry with Id 0.
        var unsaved = await helper.CheckForExistingElseReturnNewSavedTicketAsync(Choose(productCategoryId, 2), new List<int> { 1 });
        Assert.Equal(0, unsaved!.Id);
        unsaved.NewName = "Commute";
        // StoreAsync returns the id of the stored entity, which the finally block uses to delete
        // it.
        var id = await helper.StoreAsync(unsaved.ToEntity());
        try
        {
            var again = await helper.CheckForExistingElseReturnNewSavedTicketAsync(Choose(productCategoryId, 2), new List<int> { 1 });
            // Three adults instead of two, traffic type 2 instead of 1, or one extra child each
            // have to miss the saved favourite.
            var otherCount = await helper.CheckForExistingElseReturnNewSavedTicketAsync(Choose(productCategoryId, 3), new List<int> { 1 });
            var otherTraffic = await helper.CheckForExistingElseReturnNewSavedTicketAsync(Choose(productCategoryId, 2), new List<int> { 2 });
            var extraChild = await helper.CheckForExistingElseReturnNewSavedTicketAsync(Choose(productCategoryId, 2, 1), new List<int> { 1 });

            Assert.NotEqual(0, id);
            Assert.Equal((id, "Commute"), (again!.Id, again.NewName));
            Assert.Equal(0, otherCount!.Id);
            Assert.Equal(0, otherTraffic!.Id);
            Assert.Equal(0, extraChild!.Id);
            // The zones of the chosen model are stored with the favourite, in order.
            Assert.Equal(new[] { 3, 4 }, (await helper.GetFavoriteTicketAsync(id))!.ZoneIds);
        }
        finally
        {
            // Deleting in finally removes the stored row even if an assertion above fails.
            await helper.DeleteAsync(id);
        }
        Assert.Null(await helper.GetFavoriteTicketAsync(id));
    }
}
