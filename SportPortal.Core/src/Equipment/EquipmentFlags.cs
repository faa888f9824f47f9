/*
 * Bit flags for equipment state and permissions, combinable with OR. Each value is a distinct
 * power of two, and none is zero.
 */
using System;

namespace SportPortal.Core.Equipment
{
    [Flags]
    public enum EquipmentFlags
    {
        Active = 1,
        DefaultData = 2,
        DefaultEquipment = 4,
        AllowChangePicture = 8,
        AllowChangeName = 16,
        AllowChangeManufacturer = 32,
        IsGhostBike = 64,
        IsFieldTestEquipment = 128,
        IsEbike=256,
        BatteryPack = 512,
        Invalid = 1024,
    }
}
