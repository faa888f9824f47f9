/*
 * Links a field test, a component type and a user, with an integer Revision and an IsDefault flag.
 */
using System;

namespace SportPortal.Core.FieldTesting
{
    public interface IComponentTest : IEntity, IEntityWithInDate
    {
        Guid FieldTestId { get; set; }

        Guid ComponentTypeId { get; set; }

        string UserId { get; set; }

        int Revision { get; set; }

        bool IsDefault { get; set; }
    }
}
