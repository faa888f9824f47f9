/*
 * Field test record for a piece of equipment, which it refers to by the string EquipmentId, not a
 * Guid. Start and Stop are nullable, so a test may lack either date.
 */
using System;

namespace SportPortal.Core.FieldTesting
{
    public interface IFieldTest : IEntity, IEntityWithInDate, ILogicalDeleteable
    {
        string EquipmentId { get; set; }

        int? ModelYear { get; set; }

        string Manufacturer { get; set; }

        string Model { get; set; }

        string Name { get; set; }

        DateTime? Start { get; set; }

        DateTime? Stop { get; set; }

        string Usage { get; set; }

        string DevelopmentStatus { get; set; }

        string Comment { get; set; }

        string[] Tags { get; set; }

        string FrameSize { get; set; }

        string BikeCategory { get; set; }

        bool IsShared { get; set; }

        /// <summary>
        /// Not nullable, so an unset price reads as zero.
        /// </summary>
        double Price { get; set; }

        string ShortId { get; set; }
    }
}
