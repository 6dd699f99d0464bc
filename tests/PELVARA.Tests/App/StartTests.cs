/*
 * Plays the app's first start and its intro slides through one AppHost that all of the class's
 * tests share. Each test gets its own empty temporary data folder, because xUnit makes a new
 * instance per test, and Dispose deletes it. AppHost.Run returns index 0 as the start screen and
 * index k as the screen after the k-th action. The helpers read the activity from the screen's "==
 * Name" header and the slide from its image name.
 */
using System.Text.RegularExpressions;
using SQLite;
using Xunit;

namespace PELVARA.Tests.App;

/// <summary>
/// The start and the intro slides, run as a new user runs them: the app in the Android host
/// against the backend stand-in.
/// </summary>
public class StartTests : IClassFixture<AppHost>, IDisposable
{
    /// <summary>
    /// The trailing space makes each entry match a whole id rather than the start of a longer one.
    /// </summary>
    private static readonly string[] Tabs = { "#nav_start ", "#nav_travel ", "#nav_ticket ", "#nav_favorites ", "#nav_settings " };
    private readonly AppHost _app;
    private readonly string _data = Directory.CreateTempSubdirectory("pelvara-app-").FullName;

    public StartTests(AppHost app) => _app = app;

    /// <summary>
    /// Takes the first line that starts with "== ". If there is none, the failed match's group
    /// gives an empty string, so the assertion fails instead of throwing.
    /// </summary>
    private static string Activity(string screen) => Regex.Match(screen, @"^== (\w+)", RegexOptions.Multiline).Groups[1].Value;

    private static string Slide(string screen) => Regex.Match(screen, @"#intro_slide_image image=(\w+)").Groups[1].Value;

    private static void AssertMainScreen(string screen)
    {
        Assert.Equal("MainActivity", Activity(screen));
        Assert.All(Tabs, tab => Assert.Contains(tab, screen));
        Assert.Contains("#SearchJourneyOrStopButton", screen);
    }

    [Fact]
    public void FirstStartMakesTheBearerAndShowsTheIntro_SecondStartOpensTheMainScreen()
    {
        // The four slides take four forward taps. The last tap hits the close button (see the
        // check on screens[3] below) and leaves the intro.
        var first = _app.Run(_data, "tap ForwardButton", "tap ForwardButton", "tap ForwardButton", "tap ForwardButton");

        Assert.Equal("IntroSlideActivity", Activity(first[0]));
        AssertMainScreen(first[^1]);
        // The first start must have left exactly one bearer row in the app's SQLite file in the
        // data folder.
        using (var db = new SQLiteConnection(Path.Combine(_data, "pelvara.db3")))
        {
            Assert.Equal(1, db.ExecuteScalar<int>("select count(*) from Bearer"));
        }

        // A second run with no actions on the same folder has no intro: its start screen is
        // already the main screen.
        AssertMainScreen(_app.Run(_data)[0]);
    }

    [Fact]
    public void IntroSlidesPageForwardAndBack_ThenOpenTheMainScreen()
    {
        // Trace: start welcome(0), tickets(1), travel(2), favorites(3), back to travel(4),
        // favorites(5), close to main(6).
        var screens = _app.Run(_data, "tap ForwardButton", "tap ForwardButton", "tap ForwardButton", "tap BackButton", "tap ForwardButton", "tap ForwardButton");

        Assert.Equal(new[] { "intro_slide_welcome", "intro_slide_tickets", "intro_slide_travel", "intro_slide_favorites", "intro_slide_travel", "intro_slide_favorites" },
            screens.Take(6).Select(Slide));
        Assert.DoesNotContain("#BackButton", screens[0]);
        Assert.Contains("#ForwardButton image=icn_closebutton_light", screens[3]);
        AssertMainScreen(screens[6]);
    }

    public void Dispose() => Directory.Delete(_data, true);
}
