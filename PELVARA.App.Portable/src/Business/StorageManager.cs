using System;
using System.IO;
using Microsoft.Maui.Storage;
using SQLite;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Business.Repositories;

namespace PELVARA.App.Portable.Business
{
    /// <summary>
    /// The app's one database file (<see cref="DatabaseFileName"/> in the app's data folder) and a
    /// repository per stored entity. The tables are created when the manager is first used.
    /// </summary>
    public class StorageManager : IStorageManager
    {
        public const string DatabaseFileName = "pelvara.db3";

        private static readonly Lazy<StorageManager> _instance = new Lazy<StorageManager>(() => new StorageManager());

        public static StorageManager Instance => _instance.Value;

        private StorageManager()
        {
            DatabasePath = Path.Combine(FileSystem.AppDataDirectory, DatabaseFileName);
            var connection = new SQLiteAsyncConnection(DatabasePath,
                SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);

            Favorites = new FavoriteRepository(connection);
            BearerRepository = new BearerRepository(connection);
            NotificationRegistrationRepository = new NotificationRegistrationRepository(connection);
            BellaTicketsV2 = new BellaTicketRepository(connection);
            SentTicketRepository = new BaseRepository<SentTicket>(connection);
            Points = new BaseRepository<JourneyPointHistory>(connection);
            Deviations = new DeviationRepository(connection);
            Users = new BaseRepository<BellaUser>(connection);
            FavoriteTickets = new BaseRepository<FavoriteTicket>(connection);
        }

        public string DatabasePath { get; }

        public FavoriteRepository Favorites { get; }

        public BearerRepository BearerRepository { get; }

        public NotificationRegistrationRepository NotificationRegistrationRepository { get; }

        public BellaTicketRepository BellaTicketsV2 { get; }

        public BaseRepository<SentTicket> SentTicketRepository { get; }

        /// <summary>
        /// Journey points the user picked in searches, newest kept by Created.
        /// </summary>
        public BaseRepository<JourneyPointHistory> Points { get; }

        public DeviationRepository Deviations { get; }

        /// <summary>
        /// The logged-in user; the table holds at most one row.
        /// </summary>
        public BaseRepository<BellaUser> Users { get; }

        public BaseRepository<FavoriteTicket> FavoriteTickets { get; }
    }
}
