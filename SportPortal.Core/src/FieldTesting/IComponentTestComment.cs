/*
 * User comment text with two Guid references, TestId and ComponentTestId, plus identity and entry
 * date.
 */
using System;

namespace SportPortal.Core.FieldTesting
{
    public interface IComponentTestComment: IEntity, IEntityWithInDate
    {
        Guid TestId { get; set; }

        Guid ComponentTestId { get; set; }

        string UserId { get; set; }

        string Text { get; set; }
    }
}
