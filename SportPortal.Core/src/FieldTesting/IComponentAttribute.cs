/*
 * Attribute definition with names and a unit; Type picks the value kind, and it is sortable and
 * logically deletable.
 */
namespace SportPortal.Core.FieldTesting
{
    public interface IComponentAttribute: ILogicalDeleteable, IEntity, IEntityWithInDate, ISortableEntity
    {
        ComponentAttributeType Type { get; set; }

        string Name { get; set; }

        string ShortName { get; set; }

        string Unit { get; set; }
    }
}
