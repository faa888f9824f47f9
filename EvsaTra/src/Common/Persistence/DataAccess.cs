/*
 * Reaches one SQLite database of activities, their positions and media, equipment, and routes with
 * their segments and points, all through a static async connection. Callers await Instance, whose
 * factory builds that connection through the constructor, turns on write-ahead logging, reads the
 * stored schema version from row 0, runs a migration when it differs, creates the tables and then
 * saves the current version. Every data method uses the shared Database field, so Instance must
 * finish first. Deleting an activity or route also deletes its child rows by id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core.Annotations;
using SQLite;
using SQLitePCL;

namespace EvsaTra.Common.Persistence
{
    public class DataAccess
    {
        public const int CurrentDatabaseVersion = 1;

        public const string DatabaseFilename = "evsatra.db3";

        public const SQLiteOpenFlags Flags = SQLiteOpenFlags.ReadWrite |
                                             SQLiteOpenFlags.Create |
                                             SQLiteOpenFlags.SharedCache;

        /// <summary>
        /// Shared by every DataAccess and set only by the constructor, so each new instance
        /// replaces the connection for all callers.
        /// </summary>
        private static SQLiteAsyncConnection Database;

        public static readonly AsyncLazy<DataAccess> Instance = new AsyncLazy<DataAccess>(async () =>
        {
            // Sets up the SQLitePCL native provider, which must happen before the constructor
            // opens the connection.
            Batteries.Init();
            var instance = new DataAccess();
            // Must come after the constructor, since Database is null until it runs.
            await Database.EnableWriteAheadLoggingAsync();
            await Database.CreateTableAsync<DatabaseVersion>();

            // Stays 0 when the version row is missing or the read fails, as on a new file, so
            // RunMigration(0) runs before the first version row is written.
            var previousVersion = 0;

            try
            {
                previousVersion = (await Database.GetAsync<DatabaseVersion>(0)).Version;
            }
            catch (Exception)
            {
            }

            if (previousVersion != CurrentDatabaseVersion)
            {
                await RunMigration(previousVersion);
            }

            // Created after the migration step, so that step sees the tables as they stood before
            // this start.
            await Database.CreateTableAsync<Activity>();
            await Database.CreateTableAsync<ActivityMedia>();
            await Database.CreateTableAsync<ActivityPosition>();
            await Database.CreateTableAsync<Equipment>();
            await Database.CreateTableAsync<Route>();
            await Database.CreateTableAsync<RoutePoint>();
            await Database.CreateTableAsync<RouteSegment>();

            // Row 0 is the single version record: inserted on the first start and overwritten on
            // later ones.
            await Database.InsertOrReplaceAsync(new DatabaseVersion {Id = 0, Version = CurrentDatabaseVersion});

            return instance;
        });

        public static string DatabasePath =>
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                DatabaseFilename
            );

        public DataAccess()
        {
            // The true argument stores DateTime values as ticks.
            Database = new SQLiteAsyncConnection(
                DatabasePath,
                Flags,
                true
            );
        }

        private static Task RunMigration(int previousVersion)
        {
            return Task.CompletedTask;
        }

        public async Task<Activity> GetActivityByIdAsync(string activityId)
        {
            try
            {
                // A missing key gives null; a failed read throws.
                return await Database.FindAsync<Activity>(activityId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<bool> UpdateActivity(Activity activity)
        {
            // UpdateAsync returns the number of rows changed, so false means no row had the
            // activity's key.
            return await Database.UpdateAsync(activity) == 1;
        }

        public async Task<List<ActivityPosition>> GetActivityPositions(string activityId)
        {
            // ConfigureAwait(false) lets the continuation run off the caller's context.
            return await Database.Table<ActivityPosition>().Where(x => x.ActivityId == activityId).ToListAsync()
                .ConfigureAwait(false);
        }

        public async Task<bool> AddActivity(Activity activity)
        {
            return await Database.InsertAsync(activity) == 1;
        }

        public async Task<bool> AddActivityPosition(ActivityPosition trackPoint)
        {
            return await Database.InsertAsync(trackPoint).ConfigureAwait(false) == 1;
        }

        public async Task<List<Equipment>> GetEquipments()
        {
            return await Database.Table<Equipment>().ToListAsync();
        }

        public async Task<Equipment> GetEquipment(string equipmentId)
        {
            try
            {
                // GetAsync throws when no row has the key; the catch turns that and any other
                // failure into null.
                return await Database.GetAsync<Equipment>(equipmentId);
            }
            catch
            {
                return null;
            }
        }

        public async Task UpsertRoute([Core.Annotations.NotNull]Route route)
        {
            if (route == null)
            {
                throw new ArgumentNullException(nameof(route));
            }

            // Any failed lookup leaves this null, so the route is inserted.
            Route existing = null;
            try
            {
                existing = await Database.GetAsync<Route>(route.Id);
            }
            catch (Exception)
            {
            }

            if (existing != null)
            {
                // Only the Route row is rewritten; its segments and points stay as they were.
                await Database.UpdateAsync(route);
            }
            else
            {
                await Database.InsertAsync(route);
                if (route.RouteSegments != null)
                {
                    // The true flag runs each batch in one transaction. A route with null segments
                    // stores only its own row.
                    await Database.InsertAllAsync(route.RouteSegments, true);
                    // Flattens the points of all segments into one batch; each segment's
                    // RoutePoints must be non-null, or SelectMany throws.
                    await Database.InsertAllAsync(route.RouteSegments.SelectMany(x => x.RoutePoints), true);
                }
            }
        }

        public async Task<List<Route>> GetRoutes()
        {
            // Sorted by name, with the timestamp ordering routes of the same name.
            return await Database.Table<Route>().OrderBy(x => x.Name).ThenBy(x => x.Timestamp).ToListAsync();
        }

        public async Task<IList<ActivityMedia>> GetActivityMedia(string activityId)
        {
            return await Database.Table<ActivityMedia>().Where(x => x.ActivityId == activityId).ToListAsync()
                .ConfigureAwait(false);
        }

        public async Task DeleteActivity(string activityId)
        {
            // The activity row, its positions and its media are removed in three separate calls,
            // not in one transaction.
            await Database.DeleteAsync<Activity>(activityId);
            await Database.Table<ActivityPosition>().Where(x => x.ActivityId == activityId).DeleteAsync();
            await Database.Table<ActivityMedia>().Where(x => x.ActivityId == activityId).DeleteAsync();
        }

        public async Task<bool> DeleteRoute(string routeId)
        {
            var res = await Database.DeleteAsync<Route>(routeId);
            await Database.Table<RouteSegment>().Where(x => x.RouteId == routeId).DeleteAsync();
            await Database.Table<RoutePoint>().Where(x => x.RouteId == routeId).DeleteAsync();

            // Reports only whether the Route row was removed; segments and points are deleted
            // either way.
            return res == 1;
        }

        public async Task<IList<RoutePoint>> GetRoutePoints(string routeId)
        {
            // Sorted by segment first, then by index within each segment.
            return await Database.Table<RoutePoint>().Where(x => x.RouteId == routeId).OrderBy(x => x.SegmentIndex)
                .ThenBy(x => x.Index).ToListAsync();
        }

        public async Task AddActivityPositions(IList<ActivityPosition> activityPositions)
        {
            // All positions are inserted in one transaction.
            await Database.InsertAllAsync(activityPositions, true);
        }

        public async Task DeleteActivityPositions(string activityId)
        {
            await Database.Table<ActivityPosition>().Where(x => x.ActivityId == activityId).DeleteAsync()
                .ConfigureAwait(false);
        }

        public async Task UpdateActivityMedia(ActivityMedia media)
        {
            await Database.UpdateAsync(media);
        }

        public async Task<IList<Activity>> GetActivities(bool synced)
        {
            if (synced)
            {
                // A synced activity must also have a RemoteId. IsSync set to true without one is
                // not listed. Deleted ones are listed, so that the portal does not send them again.
                return await Database.Table<Activity>()
                    .Where(x => x.IsCompleted && x.RemoteId != null && x.IsSync == true)
                    .ToListAsync()
                    .ConfigureAwait(false);
            }

            // Unsynced list: completed, IsSync false and not deleted, with no check on RemoteId.
            return await Database.Table<Activity>().Where(x => x.IsCompleted && x.IsSync == false && !x.IsDeleted)
                .ToListAsync()
                .ConfigureAwait(false);
        }

        public async Task<IList<Activity>> GetActivitiesRecord()
        {
            // Latest FinishTime first, deleted activities left out.
            return await Database.Table<Activity>().Where(x => x.IsCompleted && !x.IsDeleted)
                .OrderByDescending(x => x.FinishTime)
                .ToListAsync();
        }

        public async Task<bool> UpsertActivityMedia(ActivityMedia activityMedia)
        {
            // Replaces by primary key, so media with an existing key overwrites that row, and a
            // new key adds one.
            return await Database.InsertOrReplaceAsync(activityMedia) == 1;
        }

        public async Task InsertEquipments(List<Equipment> equipments)
        {
            // Empties the table before inserting the list, so it ends up holding exactly the given
            // equipment. The delete runs outside the insert's transaction.
            await Database.DeleteAllAsync<Equipment>();
            await Database.InsertAllAsync(equipments, true);
        }
    }
}
