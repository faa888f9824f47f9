/*
 * Sport types with explicit values 1 to 22 plus other at 99; no member has 0, so
 * default(SportTypesEnum) has no name.
 */
using EvsaTra.Core.Annotations;

namespace EvsaTra.Core
{
    [Preserve(AllMembers = true)]
    public enum SportTypesEnum
    {
        /// <summary>
        /// Values are explicit, so reordering members does not change the numbers they map to.
        /// </summary>
        bicycle = 1,
        mountainbike = 2,
        racingbicycle = 3,
        run = 4,
        hike = 5,
        swim = 6,
        spinning = 7,
        nordicwalking = 8,
        walking = 9,
        elliptical = 10,
        skating = 11,
        classicskiing = 12,
        skialpin = 13,
        motorbike = 14,
        car = 15,
        horseriding = 16,
        inlineskating = 17,
        snowshoeing = 18,
        iceskating = 19,
        kickbike = 20,
        golf = 21,
        snowboard = 22,
        other = 99
    }
}
