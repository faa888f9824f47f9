/*
 * Media kinds for field tests; Photo is zero, the default.
 */
namespace SportPortal.Core.FieldTesting
{
    public enum FieldTestMediaType
    {
        Photo,
        Video,
        File
    }
}
