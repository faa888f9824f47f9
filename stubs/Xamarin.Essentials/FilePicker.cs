// Stand-in for Xamarin.Essentials' FilePicker: the user's pick is the list of paths in the setting
// EVSATRA_PICK (separated like PATH); with none set the pick is cancelled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FilePicker
    {
        private static IEnumerable<FileResult> Picked => (Environment.GetEnvironmentVariable("EVSATRA_PICK") ?? string.Empty)
            .Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries)
            .Select(path => new FileResult(Path.GetFullPath(path)));

        public static Task<FileResult> PickAsync(PickOptions options = null) => Task.FromResult(Picked.FirstOrDefault());

        public static Task<IEnumerable<FileResult>> PickMultipleAsync(PickOptions options = null) => Task.FromResult(Picked);
    }

    public class PickOptions
    {
        public FilePickerFileType FileTypes { get; set; }
    }

    public class FilePickerFileType
    {
        // The picked files are not filtered: the setting names them.
        public FilePickerFileType(IDictionary<DevicePlatform, IEnumerable<string>> fileTypes)
        {
        }
    }

    public class FileResult
    {
        public FileResult(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }
    }
}
