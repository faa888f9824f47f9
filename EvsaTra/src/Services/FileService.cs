/*
 * Serves the recordings from the activities in the app's database, mapped to recording items, and
 * passes synchronisation on to the activity service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using EvsaTra.Common.Persistence;
using EvsaTra.Interfaces;
using EvsaTra.Models;

namespace EvsaTra.Services
{
    /// <summary>
    /// The recordings kept on the device: the completed activities in the app's database.
    /// </summary>
    public class FileService : IFileService
    {
        readonly ActivityService activityService;
        readonly Func<IMapper> mapperFactory;

        public FileService(ActivityService activityService, Func<IMapper> mapperFactory)
        {
            this.activityService = activityService;
            this.mapperFactory = mapperFactory;
        }

        /// <summary>
        /// Each read runs the load on the thread pool and blocks until it ends, re-reading the
        /// database and creating a fresh mapper every time.
        /// </summary>
        public IEnumerable<RecordingItem> Items => Task.Run(async () =>
        {
            var mapper = mapperFactory();
            return (await (await DataAccess.Instance).GetActivitiesRecord()).Select(x => mapper.Map<RecordingItem>(x)).ToList();
        }).Result;

        /// <summary>
        /// Passes a point one day ahead of now and an eight-day span to the activity service.
        /// </summary>
        public Task Synchronization() => activityService.SyncAllActivities(DateTimeOffset.Now.AddDays(1), TimeSpan.FromDays(8));

        public async Task DeleteAllItems()
        {
            var db = await DataAccess.Instance;
            // Activities are loaded first and then deleted one by one by id.
            foreach (var activity in await db.GetActivitiesRecord())
            {
                await db.DeleteActivity(activity.Id);
            }
        }
    }
}
