// Stand-in for Xamarin.Essentials' Launcher: there is no other app to hand a URI to, so the URI is printed.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine($"Launcher: open {uri}");
            return Task.CompletedTask;
        }

        public static async Task<bool> TryOpenAsync(string uri)
        {
            await OpenAsync(new Uri(uri));
            return true;
        }
    }
}
