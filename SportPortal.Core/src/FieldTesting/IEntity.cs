/*
 * Small interfaces for Guid identity, a nullable entry date, a logical delete flag and an integer
 * sort order; the entity interfaces combine them.
 */
using System;

namespace SportPortal.Core.FieldTesting
{
    public interface IEntity
    {
        Guid Id { get; set; }
    }

    public interface IEntityWithInDate
    {
        DateTime? Indate { get; set; }
    }

    public interface ILogicalDeleteable
    {
        bool IsDeleted { get; set; }
    }

    public interface ISortableEntity
    {
        int SortOrder { get; set; }
    }
}
