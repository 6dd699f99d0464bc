using System.Text.RegularExpressions;
using PELVARA.App.Portable;
using PELVARA.Tests.App;
using SQLite;
using Xunit;

namespace PELVARA.Tests.Jobs;

/// <summary>
/// Service notices, stop search and departures, the journey planner, the saved journey on the
/// live map and favourite journeys with line alerts, run as a new user runs them: the app in
/// the Android host against the backend stand-in and its timetable data.
/// </summary>
[Collection("App")]
public class TravelJobsTests : IClassFixture<AppHost>, IDisposable
{
    /// <summary>
    /// A journey search from the start tab to Slussen, then Odenplan picked as where it starts
    /// (the first search, from the user's position, has no position: the device has none).
    /// </summary>
    private static readonly string[] OdenplanToSlussen =
    {
        "tap search_button", "type Search_Text slu", "item stopsList 0", "tap fromTextView", "type Search_Text odenp", "item stopsList 0"
    };

    private readonly AppHost _app;
    private readonly string _data = Directory.CreateTempSubdirectory("pelvara-app-").FullName;

    public TravelJobsTests(AppHost app) => _app = app;

    /// <summary>
    /// Starts the app for the first time, pages through the intro and plays the actions; returns
    /// the main screen, then the screen after each action.
    /// </summary>
    private IReadOnlyList<string> Run(params string[] actions) => _app.Run(_data, AppHost.Intro.Concat(actions).ToArray()).Skip(AppHost.Intro.Length).ToList();

    private static string[] Journeys(string screen) =>
        Regex.Matches(screen, @"#txtJourneyResultTime ""([^""]+)""").Select(m => m.Groups[1].Value).ToArray();

    private static string Vehicle(string screen) => Regex.Match(screen, @"\b9015001\d{9}@[\d.,]+").Value;

    [Fact]
    public void TheStartTabShowsTheServiceNoticesOfTheBackend()
    {
        var main = Run()[0];

        Assert.Matches(@"RecyclerView #ServiceInformation items=1\n\s+TextView #messageTextView ""This is the backend stand-in\.""", main);
    }

    [Fact]
    public void StopSearchFindsTheTypedStop_ItsCardShowsDeparturesWithDeviations()
    {
        var screens = Run("tap searchbuttons_stop_tab", "tap search_button", "type Search_Text slu", "done Search_Text",
            "tap btnCloseCard", "tap search_button", "tap btnCloseCard", "marker travel_tab_mapview_id Odenplan");

        Assert.Matches(@"#stopsList items=1\n.*\n\s+TextView #journeyStation ""Slussen""", screens[3]);
        var stop = screens[4];
        Assert.Contains("#stop_point_name \"Slussen\"", stop);
        Assert.Matches(@"#departureRecyclerView items=20", stop);
        Assert.Matches(@"#departurecard_timeinfotext ""\d+ min""", stop);
        Assert.Contains("#numberTextRound \"Line 1\"", stop);
        Assert.Contains("#numberTextRound \"Line 7\"", stop);
        Assert.Contains("#TextViewTitle \"Roadworks at Slussen\"", stop);
        // A stop picked once is listed once among the recent stops; a stop's marker opens its departures.
        Assert.Matches(@"#stopsList items=1\n.*\n\s+TextView #journeyStation ""Slussen""", screens[6]);
        Assert.Contains("#stop_point_name \"Odenplan\"", screens[8]);
        Assert.Matches(@"#departureRecyclerView items=20", screens[8]);
    }

    [Fact]
    public void JourneysFollowTheChosenTimeAndTrafficTypes_MoreOnScroll_AndOneJourneysLegs()
    {
        var tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
        var screens = Run("tap search_button", "type Search_Text slu", "item stopsList 0",
            "tap fromTextView", "type Search_Text fridhem", "item stopsList 0",
            "tap timeButton", $"type date_time_picker_date {tomorrow}", "type date_time_picker_time 08:00", "tap android:button1",
            "tap trafficButton", "item choosingpaymentmodal_payment_types_recycler_view 0", "tap choosingpaymentmodal_ok_button",
            "scroll pickJourneyCardFragmentRecyclerView 2000", "item pickJourneyCardFragmentRecyclerView 1");

        // From Fridhemsplan the tram runs straight to Slussen.
        Assert.Contains("#fromTextView \"Fridhemsplan\"", screens[6]);
        Assert.Contains("#numberTextRound \"Line 7\"", screens[6]);
        // A journey that no deviation touches shows neither label; line 1 through Slussen does.
        Assert.Matches(@"#txtjourneytravelresulttime ""[^""]+""\n\s+TextView #txtJourneyNextStopsFrom", screens[6]);
        Assert.Contains($"#txttrafficInfoMessage \"{Strings.PickjoureycardTrafficinformationText}\"", screens[13]);
        Assert.Equal(10, Journeys(screens[10]).Length);
        Assert.Contains($"#journey_date_lbl \"{Strings.TimeTomorrow}\"", screens[10]);
        // By bus only: line 4 to Odenplan, then line 1.
        Assert.Equal(10, Journeys(screens[13]).Length);
        Assert.DoesNotContain("\"Line 7\"", screens[13]);
        Assert.Contains("#numberTextRound \"Line 4\"", screens[13]);
        var more = Journeys(screens[14]);
        Assert.Equal(15, more.Length);
        Assert.Equal(Journeys(screens[13]), more.Take(10));
        var legs = screens[15];
        Assert.Matches(@"#departure_time ""[\d:]+""\n\s+TextView #from ""Fridhemsplan""\n.*\n\s+TextView #to ""Odenplan""", legs);
        Assert.Matches(@"#departure_time ""[\d:]+""\n\s+TextView #from ""Odenplan""\n.*\n\s+TextView #to ""Slussen""", legs);
        Assert.Contains($"#description_departuretime \"{more[1][..5]}", legs);
    }

    [Fact]
    public void ASearchFromTheUsersPositionStartsAtTheNearestStop_AndTheMapCentresOnIt()
    {
        var screens = _app.RunAt("59.3325,18.0295", _data, AppHost.Intro.Concat(new[]
        {
            "tap nav_travel", "tap nav_start", "tap search_button", "type Search_Text slu", "item stopsList 0", "item pickJourneyCardFragmentRecyclerView 0"
        }).ToArray());

        Assert.Contains("camera=59.3325,18.0295 ", screens[^6]);
        // Fridhemsplan is the stop nearest to the user: the tram runs from it straight to Slussen.
        Assert.Contains("#fromTextView \"" + Strings.fromHere + "\"", screens[^2]);
        Assert.Contains("#numberTextRound \"Line 7\"", screens[^2]);
        Assert.Matches(@"#from ""Fridhemsplan""\n.*\n\s+TextView #to ""Slussen""", screens[^1]);
    }

    [Fact]
    public void ASearchFromTheUsersPositionWithoutLocationPermissionSaysSo()
    {
        var screens = _app.RunAt(null, _data, AppHost.Intro.Concat(new[] { "tap search_button", "type Search_Text slu", "item stopsList 0" }).ToArray());

        Assert.Contains("#fromTextView \"" + Strings.fromHere + "\"", screens[^1]);
        Assert.Contains("#messageLabel \"" + Strings.errorNoAppPermissionLocation + "\"", screens[^1]);
        Assert.Empty(Journeys(screens[^1]));
    }

    [Fact]
    public void TheOpenedJourneyIsSavedOnTheMap_ItsVehicleMoves_ClosingItClearsTheMap()
    {
        var screens = Run(OdenplanToSlussen.Concat(new[] { "item pickJourneyCardFragmentRecyclerView 0", "tap btnCloseCard", "wait 3", "tap close_saved_journey_button" }).ToArray());

        var saved = screens[8];
        Assert.Contains("ShowSavedJourneyButton #tab_travel_show_saved_journey_button", saved);
        Assert.Contains("#destination_text \"Slussen\"", saved);
        Assert.Contains("lines=1", saved);
        // The vehicle of line 1 (journey id 9015001 0001 nnnnn) moves with the positions of the hub.
        var before = Vehicle(saved);
        var after = Vehicle(screens[9]);
        Assert.StartsWith("90150010001", before);
        Assert.Equal(before.Split('@')[0], after.Split('@')[0]);
        Assert.NotEqual(before, after);
        Assert.DoesNotContain("ShowSavedJourneyButton", screens[10]);
        Assert.Empty(Vehicle(screens[10]));
    }

    [Fact]
    public void ASavedFavouriteShowsItsNextDeparture_ItsLineAlertIsRegisteredForPush()
    {
        var screens = Run(new[] { "token fcm-token-1" }.Concat(OdenplanToSlussen)
            .Concat(new[] { "tap favoriteButton", "type txtName Work", "tap btnAddWatcher", "tap btnSave", "tap nav_favorites" }).ToArray());

        var favourites = screens[^1];
        Assert.Contains("#favouriteName \"Work\"", favourites);
        Assert.Matches(@"#favouriteDeparture ""(\d+ min|\d\d:\d\d|" + Regex.Escape(Strings.SharedNowText) + @")""", favourites);
        using var db = new SQLiteConnection(Path.Combine(_data, "pelvara.db3"));
        Assert.Equal(new[] { 1 }, db.QueryScalars<int>("select LineNumber from WatchedLine"));
        Assert.Equal(1, db.ExecuteScalar<int>("select count(*) from NotificationRegistration"));
    }

    [Fact]
    public void ALineAlertStartingAfterItEndsIsRefused()
    {
        var screens = Run(OdenplanToSlussen.Concat(new[]
        {
            "tap favoriteButton", "type txtName Work", "tap btnAddWatcher", "tap lw_start_time_button", "type date_time_picker_time 09:00", "tap android:button1", "tap btnSave"
        }).ToArray());

        Assert.Contains($"#tvContent \"{Strings.errorStartAfterStop}\"", screens[^1]);
        using var db = new SQLiteConnection(Path.Combine(_data, "pelvara.db3"));
        Assert.Equal(0, db.ExecuteScalar<int>("select count(*) from Favorite"));
    }

    public void Dispose() => Directory.Delete(_data, true);
}
