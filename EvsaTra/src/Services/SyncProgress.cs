/*
 * Holds one progress report for a sync: the position reached, the total, and the direction.
 * Download sets Pull and Upload sets Push.
 */
using System;
namespace EvsaTra.Services
{
    public class SyncProgress
    {
        public int Index { get; set; }
        public int Total { get; set; }

        public SyncDirection Direction { get; set; }

        public static SyncProgress Download(int index, int total)
        {
            return new SyncProgress{Index = index, Total = total, Direction = SyncDirection.Pull};
        }

        public static SyncProgress Upload(int index, int total)
        {
            return new SyncProgress { Index = index, Total = total, Direction = SyncDirection.Push };
        }
    }
}
