/*
 * Writes one semicolon-separated line per recording whose start falls on a day in the range, with
 * a header row, into a file named after both dates.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.Helper;
using Xamarin.Essentials;

namespace EvsaTra.Import
{
    /// <summary>
    /// Merges the recordings of a range of days into one CSV file in the app's data folder.
    /// </summary>
    public class MergeCSVService
    {
        private readonly ServiceProvider provider;

        public MergeCSVService(ServiceProvider provider)
        {
            this.provider = provider;
        }

        public async Task mergeCSV(DateTime from, DateTime to)
        {
            var c = CultureInfo.InvariantCulture;
            // Both bounds compare whole days and are inclusive; numbers and times use the
            // invariant culture so the file reads the same on every device locale.
            var lines = provider.FileService.Items
                .Where(x => x.Start.Date >= from.Date && x.Start.Date <= to.Date)
                .OrderBy(x => x.Start)
                .Select(x => string.Join(";", x.Name, x.Start.ToString("s", c), x.Stop.ToString("s", c),
                    x.Distance.ToString(c), x.Ascend.ToString(c), x.Strides.ToString(c)))
                .Prepend("Name;Start;Stop;Distance;Ascend;Strides");

            // The folder must exist before the write; an existing file of the same name is
            // overwritten.
            Directory.CreateDirectory(FileSystem.AppDataDirectory);
            await File.WriteAllLinesAsync(Path.Combine(FileSystem.AppDataDirectory, $"merged_{from:yyyyMMdd}_{to:yyyyMMdd}.csv"), lines);
        }
    }
}
