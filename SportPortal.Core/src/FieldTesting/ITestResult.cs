/*
 * Result entity that refers to its goal through TestGoalId.
 */
using System;

namespace SportPortal.Core.FieldTesting
{
    public interface ITestResult : IEntity, IEntityWithInDate
    {
        Guid TestGoalId { get; set; }
    }
}
