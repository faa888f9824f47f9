/*
 * Frame geometry for one frame size, tied to a field test through FieldTestId. Every measurement
 * is a nullable double, so an unmeasured value stays null rather than reading as zero.
 */
using System;

namespace SportPortal.Core.FieldTesting
{
    public interface IBikeGeometry: IEntity, IEntityWithInDate
    {
        Guid FieldTestId { get; set; }

        string FrameSize { get; set; }

        double? Reach {get;set;}

        double? TopTube { get; set; }

        double? HeadTube { get; set; }

        double? HeadTubeAngle { get; set; }

        double? Stack { get; set; }

        double? FrontWheelSize { get; set; }

        double? BackWheelSize { get; set; }

        double? BbDrop { get; set; }

        double? Wheelbase { get; set; }

        double? SeatTube { get; set; }

        double? SeatTubeAngle { get; set; }
        /// <summary>
        /// Held as its own value next to SeatTubeAngle; neither is computed from the other here.
        /// </summary>
        double? SeatTubeAngleEffective { get; set; }

        double? SeatTubeOffset { get; set; }

        double? ChainStays { get; set; }
    }
}
