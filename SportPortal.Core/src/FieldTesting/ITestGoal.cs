/*
 * Sortable, logically deletable goal whose Type is a TestGoalType kind.
 */
using System;

namespace SportPortal.Core.FieldTesting
{
    public interface ITestGoal : IEntity, ILogicalDeleteable, IEntityWithInDate, ISortableEntity
    {
        string Name { get; set; }

        TestGoalType Type { get; set; }
    }
}
