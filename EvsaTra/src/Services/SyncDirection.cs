/*
 * Names the two sync directions, Push and Pull, with implicit values 0 and 1.
 */
namespace EvsaTra.Services
{
    public enum SyncDirection
    {
        Push, Pull
    }
}
