/*
 * Holds a schema version number as a SQLite row keyed by an integer Id.
 */
using System;
using SQLite;

namespace EvsaTra.Common.Persistence.Model
{
    public class DatabaseVersion
    {
        [PrimaryKey]
        public int Id
        {
            get;
            set;
        }

        public int Version
        {
            get;
            set;
        }
    }
}
