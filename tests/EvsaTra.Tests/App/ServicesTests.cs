/*
 * Tests ActivityMediaService and ActivityService, using activities written straight into the local
 * database and small JPEG files made with SkiaSharp. One test checks how repeated pictures in a
 * pick are counted. The other checks that a picture stays unsynced until its activity has been
 * uploaded.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Services;
using SkiaSharp;
using Xunit;

namespace EvsaTra.Tests.App
{
    public class ServicesTests
    {
        /// <summary>
        /// Writes a blank 16 by 12 bitmap as a JPEG at quality 90, under a unique name in the test
        /// home directory.
        /// </summary>
        private static string Picture(string name)
        {
            var file = Path.Combine(AppHost.Home, name + "-" + Guid.NewGuid().ToString("N") + ".jpg");
            using var bitmap = new SKBitmap(16, 12);
            File.WriteAllBytes(file, bitmap.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray());
            return file;
        }

        private static Task<string> NewActivity() => AppHost.Run(async () =>
        {
            var activity = new Activity { Id = Guid.NewGuid().ToString("D"), Name = "Walk", IsCompleted = true, StartTime = DateTimeOffset.Now };
            await (await DataAccess.Instance).AddActivity(activity);
            return activity.Id;
        });

        [Fact]
        public async Task PicturesRepeatedInOnePickAreSavedOnceAndTheTenthCounts()
        {
            var id = await NewActivity();
            var service = AppHost.Get<ActivityMediaService>();
            var files = Enumerable.Range(0, 10).Select(i => Picture("p" + i)).ToList();
            Media Pick(int i) => new Media { FilePath = files[i], OriginalFilePath = files[i] };

            // The first pick has 10 entries but only 9 distinct files, since file 0 appears twice.
            // The second pick adds file 9, so exactly one new picture is expected.
            await AppHost.Run(() => service.SaveActivityMedia(id, new[] { Pick(0), Pick(0) }.Concat(Enumerable.Range(1, 8).Select(Pick)).ToList()));
            var added = await AppHost.Run(() => service.SaveActivityMedia(id, new[] { Pick(9) }));

            Assert.Equal(1, added);
            // Names p0 to p9 share one prefix, so files is already in the sorted order that the
            // stored URLs are compared in.
            Assert.Equal(files, (await AppHost.Run(async () => await (await DataAccess.Instance).GetActivityMedia(id))).Select(m => m.FileUrl).OrderBy(f => f));
        }

        [Fact]
        public async Task PictureTheServerRefusesStaysUnsyncedUntilItsActivityIsUploaded()
        {
            await AppHost.SignInAsync("media-walker");
            var id = await NewActivity();
            var file = Picture("walk");
            await AppHost.Run(() => AppHost.Get<ActivityMediaService>().SaveActivityMedia(id, new[] { new Media { FilePath = file, OriginalFilePath = file } }));
            var service = AppHost.Get<ActivityService>();
            Func<Task<bool>> synced = async () => (await (await DataAccess.Instance).GetActivityMedia(id)).Single().IsSynced;

            Assert.False(await AppHost.Run(() => service.PushActivityMedia(id))); // not uploaded yet: the server knows no such activity
            Assert.False(await AppHost.Run(synced));

            // Syncing the activity uploads it, after which its picture must also be marked as
            // synced.
            Assert.True(await AppHost.Run(() => service.SyncActivity(id)));
            Assert.True(await AppHost.Run(synced));
        }
    }
}
