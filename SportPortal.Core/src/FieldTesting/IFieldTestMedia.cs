/*
 * Media item stored by relative URL and attached to another entity through RelationId.
 */
using System;

namespace SportPortal.Core.FieldTesting
{
    public interface IFieldTestMedia: IEntity, IEntityWithInDate
    {
        string ContentType { get; set; }

        string RelUrl { get; set; }

        Guid RelationId { get; set; }

        /// <summary>
        /// 'File','Photo','Video'
        /// </summary>
        string Scope { get; set; }

        string Extension { get; set; }

        string Title { get; set; }

        string UserId { get; set; }
    }
}
