/*
 * Runs the app's repositories against a real sqlite-net database in a temporary file. It covers
 * favourites with their child rows, full-table sync, bearer tokens and notification registrations.
 * xUnit creates a new instance of the class for each test, so each test gets its own database
 * file, which Dispose closes and deletes.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Repositories;
using SQLite;
using Xunit;

namespace PELVARA.Tests.Portable;

/// <summary>
/// The app's storage: repositories on sqlite-net over one database file, here a temporary one.
/// </summary>
public sealed class StorageTests : IDisposable
{
    /// <summary>
    /// A new GUID in the file name keeps database files from different test instances apart.
    /// </summary>
    private readonly string _path = Path.Combine(Path.GetTempPath(), $"pelvara-test-{Guid.NewGuid():N}.db3");
    private readonly SQLiteAsyncConnection _connection;

    public StorageTests() => _connection = new SQLiteAsyncConnection(_path);

    public void Dispose()
    {
        // The connection is closed before the delete, because the open connection holds the file.
        _connection.CloseAsync().Wait();
        File.Delete(_path);
    }

    [Fact]
    public async Task Favorite_RoundTripsWithTrafficTypesAndWatchers_AndDeletesThem()
    {
        var favorites = new FavoriteRepository(_connection);
        var favorite = new Favorite { Name = "Work", FromPoint = "1", ToPoint = "2", TrafficTypeIds = new List<int> { 3, 5 } };
        favorite.LineWatchers.Add(new FavoriteLineWatcher { Sunday = true, WatchedLines = { new WatchedLine { LineNumber = 4, JourneyDirection = 1 } } });
        // A watcher with no watched lines also has to survive the round trip.
        favorite.LineWatchers.Add(new FavoriteLineWatcher());

        // SaveAsync takes a predicate for finding an existing row. Here the favourite is new, and
        // the call returns the assigned id.
        var id = await favorites.SaveAsync(favorite, f => f.Id == favorite.Id);
        var stored = Assert.Single(await favorites.AllAsync());
        Assert.Equal(id, stored.Id);
        Assert.Equal(new[] { 3, 5 }, stored.TrafficTypeIds);
        Assert.Equal(2, stored.LineWatchers.Count);
        Assert.True(stored.LineWatchers[0].Sunday);
        Assert.Equal(4, Assert.Single(stored.LineWatchers[0].WatchedLines).LineNumber);

        stored.Name = "Home";
        stored.LineWatchers.RemoveAt(1);
        // Saving again with the stored id keeps that id. After the save, the removed second
        // watcher is gone from storage.
        Assert.Equal(id, await favorites.SaveAsync(stored, f => f.Id == id));
        var updated = Assert.Single(await favorites.AllAsync());
        Assert.Equal("Home", updated.Name);
        Assert.Single(Assert.Single(updated.LineWatchers).WatchedLines);

        // DeleteAsync returns 1 for the one favourite. The counts below show that its traffic
        // types, watchers and watched lines are deleted with it.
        Assert.Equal(1, await favorites.DeleteAsync(f => f.Id == id));
        Assert.Empty(await favorites.AllAsync());
        Assert.Equal(0, await _connection.Table<FavoriteLineWatcher>().CountAsync());
        Assert.Equal(0, await _connection.Table<FavoriteTrafficType>().CountAsync());
        Assert.Equal(0, await _connection.Table<WatchedLine>().CountAsync());
    }

    [Fact]
    public async Task Sync_ReplacesAllRows_AndKeepsTheirKeys()
    {
        var points = new BaseRepository<JourneyPointHistory>(_connection);
        // SyncAsync keeps the given keys 7 and 9 instead of assigning new ones.
        await points.SyncAsync(new[] { new JourneyPointHistory { Id = 7, Name = "A" }, new JourneyPointHistory { Id = 9, Name = "B" } });
        Assert.Equal(new[] { 7, 9 }, (await points.AllAsync()).Select(p => p.Id).OrderBy(i => i));

        // A second sync that holds only Id 9 removes row 7 and replaces row 9's name.
        await points.SyncAsync(new[] { new JourneyPointHistory { Id = 9, Name = "C" } });
        var left = Assert.Single(await points.AllAsync());
        Assert.Equal("C", left.Name);
    }

    [Fact]
    public async Task Bearers_AnonymousTokenComesWithTheUsersToken()
    {
        var bearers = new BearerRepository(_connection);
        await bearers.SaveAsync(new Bearer(Bearer.AnonymousUserId, "anon-token"));
        await bearers.SaveAsync(new Bearer("42", "user-token"));

        // GetTokens returns the anonymous token first, then the user's token. A null user gets
        // only the anonymous token.
        Assert.Equal(new[] { "anon-token", "user-token" }, await bearers.GetTokens("42"));
        Assert.Equal(new[] { "anon-token" }, await bearers.GetTokens(null));
        // An unknown user gets null, not the anonymous token.
        Assert.Null(await bearers.GetBearerTokenForUserAsync("7"));
        Assert.Equal("anon-token", await bearers.GetAnonymousBearerTokenAsync());
    }

    [Fact]
    public async Task NotificationRegistration_OneIdPerToken_AndOneHandle()
    {
        var registrations = new NotificationRegistrationRepository(_connection);
        await registrations.SaveRegistrationId("token", "first");
        // A second id for the same token replaces the first. SaveHandle likewise keeps only the
        // latest handle.
        await registrations.SaveRegistrationId("token", "second");
        await registrations.SaveHandle("h1");
        await registrations.SaveHandle("h2");

        Assert.Equal("second", await registrations.GetRegistrationId("token"));
        Assert.Equal("h2", await registrations.GetHandle());

        await registrations.DeleteRegistrationId("token");
        Assert.Null(await registrations.GetRegistrationId("token"));
    }
}
