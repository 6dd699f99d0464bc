using Android.Views;
using Android.Widget;
using PELVARA.App.Droid;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.Adapters.ViewHolders;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Droid.Modals;
using PELVARA.App.Droid.Models;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using PELVARA.Bob.DTO.Ticket;
using PELVARA.Bob.DTO.Zones;
using Xunit;
using TravellerCategory = PELVARA.App.Portable.Business.Entities.TravellerCategory;

namespace PELVARA.Tests.Droid;

/// <summary>
/// The app's own lists, drawn by the Android stand-in: the ticket
/// carousel's order and cards, the traffic-type choice, and cancelling the traveller choice.
/// </summary>
public class TicketAndChoiceListTests
{
    /// <summary>
    /// Starts from a base ticket: bearer active, category "Single", no zones, one adult. The
    /// callback then sets only the fields that decide the ticket's state in a test.
    /// </summary>
    private static BellaTicket Ticket(int id, Action<BellaTicket> set)
    {
        var ticket = new BellaTicket
        {
            Id = id,
            IsBearerActiveForTicket = true,
            ProductCategory = new TicketProductCategoryV2 { Id = 1, Name = "Single" },
            Zones = new List<ZonePresentationV2>(),
            Travellers = new List<TravellerPresentation> { new TravellerPresentation { Name = "Adult", Count = 1 } }
        };
        set(ticket);
        return ticket;
    }

    private static string Text(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int id) =>
        holder.ItemView.FindViewById<TextView>(id)!.Text!;

    [Fact]
    public void TicketCarousel_ShowsActiveThenUnactivatedThenScheduled_EachOnItsOwnCard_ThenNoMoreTickets()
    {
        // The ticket times are set against the app's adjusted clock, not DateTime.UtcNow.
        var now = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
        // Scheduled: validity starts tomorrow. Unactivated: one activation left, usable for two
        // more days. Active: started five minutes ago, activation valid for an hour.
        var scheduled = Ticket(1, t => { t.StartOfValidity = now.AddDays(1); t.Validity = 3600; });
        var unactivated = Ticket(2, t => { t.CanBeActivatedTo = now.AddDays(2); t.NumberOfActivations = 1; t.RemainingActivations = 1; t.Validity = 3600; });
        var active = Ticket(3, t =>
        {
            t.StartOfValidity = now.AddMinutes(-5);
            t.Validity = 86400;
            t.ActivationStartOfValidity = now.AddMinutes(-5);
            t.ActivationValidity = 3600;
            t.Mtb = "bundle";
            t.NumberOfActivations = 1;
        });

        // The input order is ids 1, 2, 3. The sort must reverse it to active 3, unactivated 2,
        // scheduled 1.
        var adapter = new TicketCarouselRecyclerAdapter(new[] { scheduled, unactivated, active }.OrderByStatusAndActivation().ToList());
        var parent = new FrameLayout(null);
        // One holder is made per position, and the view type of each position picks its class.
        // ItemCount is 4 for three tickets, so position 3 is the trailing "no more tickets" card.
        var cards = Enumerable.Range(0, adapter.ItemCount).Select(p => adapter.OnCreateViewHolder(parent, adapter.GetItemViewType(p))).ToList();
        // Only the scheduled card and the empty card are bound, since only their texts are
        // checked.
        adapter.OnBindViewHolder(cards[2], 2);
        adapter.OnBindViewHolder(cards[3], 3);

        Assert.Equal(new[] { 3, 2, 1 }, adapter.Tickets.Select(t => t.Id));
        Assert.Equal(4, adapter.ItemCount);
        Assert.IsType<ActiveTicketCarouselViewHolder>(cards[0]);
        Assert.IsType<UnactivatedTicketCarouselViewHolder>(cards[1]);
        Assert.IsType<ScheduledTicketCarouselViewHolder>(cards[2]);
        Assert.IsType<EmptyTicketViewHolder>(cards[3]);
        Assert.Equal(scheduled.ValidFrom, Text(cards[2], Resource.Id.TimeLeft));
        Assert.Equal(Strings.TickettabNomoreticketText, Text(cards[3], Resource.Id.emptyTicketText));
    }

    [Fact]
    public void TrafficTypeList_TappingARowTogglesItsType_AndTheChoiceIsReadFromTheItems()
    {
        // Bus (id 1) starts unchecked and Train (id 2) starts checked through the last argument.
        var items = new[]
        {
            new TrafficTypeItemModel("Bus", 1, Resource.Drawable.choosing_paymethod_dropdown_icon),
            new TrafficTypeItemModel("Train", 2, Resource.Drawable.choosing_paymethod_dropdown_icon, true)
        };
        var adapter = new TrafficTypeRecyclerViewAdapter(items.ToList());
        var parent = new FrameLayout(null);
        // Every row is created with view type 0 and bound to its own position, so the row index
        // equals the item index.
        var rows = Enumerable.Range(0, adapter.ItemCount).Select(p =>
        {
            var row = adapter.OnCreateViewHolder(parent, 0);
            adapter.OnBindViewHolder(row, p);
            return row;
        }).ToList();

        Assert.True(rows[1].ItemView.FindViewById<CheckBox>(Resource.Id.traffictype_checkbox)!.Checked);
        // Each click toggles its row: Bus becomes checked and Train unchecked.
        rows[0].ItemView.PerformClick();
        rows[1].ItemView.PerformClick();

        // The event args are built from the item models, not the adapter. Getting [1] therefore
        // shows that the clicks changed the items themselves.
        Assert.Equal(new List<int> { 1 }, new TrafficTypeEventArgs(items).SelectedTrafficTypeIds);
        Assert.True(rows[0].ItemView.FindViewById<CheckBox>(Resource.Id.traffictype_checkbox)!.Checked);
    }

    [Fact]
    public void TravellerChoice_Cancel_PutsBackTheCountsItOpenedWith()
    {
        var adult = new TravellerCategory { Id = 1, Name = "Adult" };
        var child = new TravellerCategory { Id = 2, Name = "Child" };
        var items = new List<TravellerItemModel> { new TravellerItemModel(adult, 1), new TravellerItemModel(child, 0) };
        // Opens with one adult and no child.
        var model = new TravellerSelectionModel(items, 4, 3);
        var dialog = new TravellerCategoryActionDialog("Travellers", model);
        TravellerSelectionModel? handedBack = null;
        dialog.CancelClickEventHandler += (_, m) => handedBack = m;

        // What the counters do while the dialog is open.
        model.AddTraveller(2);
        // Raises the counts to one child and two adults before cancelling.
        model.AddTraveller(1);
        // Dismiss stands for the cancel. It must restore [1, 0] on the items and hand back a model
        // whose current count is 1 again.
        dialog.Dismiss(null!, EventArgs.Empty);

        Assert.Equal(new[] { 1, 0 }, items.Select(i => i.NumberOfTravellers));
        Assert.Equal(1, handedBack!.CurrentNumberOfTravellers);
    }
}
