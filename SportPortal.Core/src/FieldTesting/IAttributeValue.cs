/*
 * Keyed entity whose dynamic Value is type-checked only at run time.
 */
using System;

namespace SportPortal.Core.FieldTesting
{
    public interface IAttributeValue : IEntity
    {
        Guid Key { get; set; }

        DateTime? ChangeDate { get; set; }

        dynamic Value { get; set; }

    }
}
