/*
 * Blocks the caller until the DataAccess instance finishes initializing, and Task.Run keeps the
 * awaited continuation off the blocked calling thread.
 */
using EvsaTra.Common.Persistence;
using System;
using System.Threading.Tasks;

namespace EvsaTra.Config
{
    public class MigrationUtil
    {
        public static void DoMigrations()
        {
            Task.Run(async () =>
            {
                await DataAccess.Instance;
            }).Wait();
        }
    }
}
