/*
 * Contract for syncable records: a string id, a deletion flag, and two update timestamps, one of
 * them kept client-side.
 */
using System;
using SQLite;

namespace EvsaTra.Common.Persistence.Model
{
    public interface ISyncableObject
    {
        string Id { get; set; }
        bool IsDeleted { get; set; }
        DateTimeOffset LastUpdated { get; set; }
        DateTimeOffset ClientLastUpdated { get; set; }
    }
}
