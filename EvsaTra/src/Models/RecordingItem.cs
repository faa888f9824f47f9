/*
 * Holds one recorded activity's summary values and bases identity on Id alone, so Equals,
 * GetHashCode and the == operators agree. Two items with the same Id match even when other fields
 * differ. Sorting puts the newest StartDate first.
 */
using System;

using EvsaTra.Core;

namespace EvsaTra.Models
{
    public partial class RecordingItem : IEquatable<RecordingItem>,
                                         IComparable<RecordingItem>
    {
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
        public double Distance { get; set; }
        public int Strides { get; set; }
        public bool hasCoordinates { get; set; }
        public string Name { get; set; }
        public string SettingsName { get; set; }
        public double Ascend { get; set; }

        public TimeSpan Duration { get; set; }

        public DateTime StartDate { get; set; }

        public SportTypesEnum SportType { get; set; }

        public string Id { get; set; }
        public bool IsSync { get; set; }

        public bool Equals(RecordingItem other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // Only Id is compared, so two items whose Ids are both null count as equal.
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime type check, so a derived instance never equals a base instance.
            if (obj.GetType() != GetType())
                return false;

            return Equals((RecordingItem)obj);
        }

        public override int GetHashCode()
        {
            // A null Id hashes to 0, consistent with null Ids being equal.
            return Id?.GetHashCode() ?? 0;
        }

        public static bool operator ==(RecordingItem left, RecordingItem right)
        {
            // Static object.Equals handles null on either side before calling the override.
            return Equals(left, right);
        }

        public static bool operator !=(RecordingItem left, RecordingItem right)
        {
            return !Equals(left, right);
        }

        public int CompareTo(RecordingItem other)
        {
            if (ReferenceEquals(this, other))
                return 0;
            if (other is null)
                return 1;

            // Comparing other against this reverses the order, so a later StartDate sorts first.
            return other.StartDate.CompareTo(StartDate);
        }
    }
}
