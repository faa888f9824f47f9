/*
 * Read-only view of a recorded activity: start, update and completion times, location labels and
 * its recorded positions.
 */
using System;
using System.Collections.Generic;

namespace EvsaTra.Core
{
    public interface IActivity<TPosition> where TPosition : IPosition
    {
        DateTime Updated { get; }
        DateTime Started { get; }
        DateTime Completed { get; }

        string LocationStarted { get; }
        
        List<string> LocationSteps { get; }

        string LocationCompleted { get; }

        /// <summary>
        /// TPosition is constrained to IPosition, so each entry exposes coordinates, altitude,
        /// speed and a timestamp.
        /// </summary>
        List<TPosition> Positions { get; }
    }
}
