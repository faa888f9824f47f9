/*
 * Enumerates three map follow modes: follow, follow with rotation, and free.
 */
namespace EvsaTra.Map {
  public enum FollowType {
    Follow,
    FollowRotate,
    Free
  }
}
