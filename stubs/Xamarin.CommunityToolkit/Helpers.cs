// Stand-in for the Xamarin.CommunityToolkit.Helpers namespace: the app imports it but calls nothing in it.
namespace Xamarin.CommunityToolkit.Helpers
{
    internal static class NamespaceMarker
    {
    }
}
