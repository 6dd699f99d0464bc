/*
 * Checks three map and intro rules. Feature slides count as new only after a build older than the
 * newest slide. A quad tree search finds exactly the stops inside a view. A journey id splits into
 * line and journey numbers.
 */
using PELVARA.App.Portable.Business.Entities.Imported.Maps.Geometry;
using PELVARA.App.Portable.Business.Entities.Imported.Maps.QuadTree;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Helpers.IntroSlide;
using Xunit;

namespace PELVARA.Tests.PortableDroid;

/// <summary>
/// Which intro slides an upgrading user gets, which stops the map finds in its view,
/// and which shown vehicle a live position belongs to.
/// </summary>
public class MapAndSlideRuleTests
{
    /// <summary>
    /// The smallest IItem the quad tree needs: a fixed point.
    /// </summary>
    private sealed class Stop : IItem
    {
        public Stop(double x, double y) => Point = new Point(x, y);
        public Point Point { get; }
    }

    [Fact]
    public void IntroSlides_NewSinceABuildAreTheFeatureSlidesAddedAfterIt()
    {
        var newest = IntroSlides.NewUserSlides.Max(s => s.AddedInBuild);

        // One build before the newest slide's build still has a slide to show, but the newest
        // build itself has none.
        Assert.True(IntroSlides.IsNewSlidesAddedSince(newest - 1));
        Assert.False(IntroSlides.IsNewSlidesAddedSince(newest));
        Assert.DoesNotContain(IntroSlides.NewUserSlides[0], IntroSlides.PreviousUserSlides);
    }

    [Fact]
    public void QuadTree_FindsExactlyTheStopsInsideTheView_AfterSplitting()
    {
        var random = new Random(5);
        // The tree covers x 10 to 25 and y 55 to 70, in the same argument order as Bounds. The 500
        // random stops fall inside it, enough to make it split.
        var tree = new PointQuadTree<Stop>(10, 25, 55, 70);
        var stops = Enumerable.Range(0, 500).Select(_ => new Stop(10 + random.NextDouble() * 15, 55 + random.NextDouble() * 15)).ToList();
        // (15, 60) lies on the corner of the view below, and the test asserts that it is found.
        stops.Add(new Stop(15, 60));
        stops.ForEach(tree.Add);
        // x = 40 lies outside the tree's area. The count of 501 below shows that this stop is not
        // returned.
        tree.Add(new Stop(40, 60));
        var view = new Bounds(12.5, 15, 57, 60);

        var found = tree.Search(view);

        Assert.Equal(stops.Where(s => view.Contains(s.Point)).ToHashSet(), found.ToHashSet());
        Assert.Contains(stops[^1], found);
        Assert.Equal(501, tree.Search(new Bounds(0, 90, 0, 90)).Count);
    }

    [Fact]
    public void JourneyId_EndsWithTheLineAndJourneyNumbers()
    {
        // The expected pair is 42 and 17, both from the id's trailing digits.
        Assert.Equal((42, 17), RealtimeMapHelper.SplitJourneyId(9015003004200017));
    }
}
