/*
 * Component category with short and full names, sortable, logically deletable and flagged
 * IsVirtual.
 */
namespace SportPortal.Core.FieldTesting
{
    public interface IComponentType : IEntity, IEntityWithInDate, ILogicalDeleteable, ISortableEntity
    {
        string ShortName { get; set; }

        string Name { get; set; }

        bool IsVirtual { get; set; }
    }
}
