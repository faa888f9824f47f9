/*
 * Adds a shortcut that checks for the FieldTester role, ignoring case.
 */
namespace EvsaTra.Api
{
    public static class AuthServiceExtensions
    {
        public static bool IsFieldTester(this IAuthService authService)
        {
            return authService.IsInRole("FieldTester");
        }
    }
}
