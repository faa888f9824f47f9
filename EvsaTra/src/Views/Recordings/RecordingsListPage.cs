/*
 * Provides static accessors over a RecordingItem's properties. Each property gets a getter that
 * returns the value paired with a success flag, a setter, and a function that returns the item
 * itself as the source object. Every getter except GetItem returns the type's default with false
 * when the item is null, and every setter then does nothing, so a null item never throws here. The
 * methods share no state; each reads or writes only the item passed in.
 */
using System;

namespace EvsaTra.Views.Recordings
{
    partial class RecordingsListPage
    {
        private sealed partial class RecordingItemBindings
        {
            #region Binding accessors for recording items

            /// <summary>
            /// Passes the item through unchanged; unlike the property getters it does no null
            /// check, so a null item comes back as (null, true).
            /// </summary>
            static (Models.RecordingItem, bool) GetItem(Models.RecordingItem i)
            {
                return (i, true);
            }

            /// <summary>
            /// A null item yields the enum's zero value with false, which lets the caller tell a
            /// missing item apart from a real item whose SportType happens to equal that default.
            /// </summary>
            static (Core.SportTypesEnum, bool) GetSportType(Models.RecordingItem i)
            {
                if (i == null)
                    return (default, false);
                return (i.SportType, true);
            }

            static void SetSportType(Models.RecordingItem i, Core.SportTypesEnum v)
            {
                if (i == null)
                    return;
                i.SportType = v;
            }
            /// <summary>
            /// Returns the item itself, not the property value, as the object that owns SportType;
            /// a null item stays null.
            /// </summary>
            static object GetSportTypeSource(Models.RecordingItem i) => i;
            /// <summary>
            /// Reads and writes the same SportType property as the first pair, so a change made
            /// through either setter shows up in both getters.
            /// </summary>
            static (Core.SportTypesEnum, bool) GetSportTypeSecond(Models.RecordingItem i)
            {
                if (i == null)
                    return (default, false);
                return (i.SportType, true);
            }

            static void SetSportTypeSecond(Models.RecordingItem i, Core.SportTypesEnum v)
            {
                if (i == null)
                    return;
                i.SportType = v;
            }
            static object GetSportTypeSecondSource(Models.RecordingItem i) => i;
            static (string, bool) GetName(Models.RecordingItem i)
            {
                if (i == null)
                    return (default, false);
                return (i.Name, true);
            }

            static void SetName(Models.RecordingItem i, string v)
            {
                if (i == null)
                    return;
                i.Name = v;
            }
            static object GetNameSource(Models.RecordingItem i) => i;
            static (bool, bool) GetIsSync(Models.RecordingItem i)
            {
                if (i == null)
                    return (default, false);
                return (i.IsSync, true);
            }

            static void SetIsSync(Models.RecordingItem i, bool v)
            {
                if (i == null)
                    return;
                i.IsSync = v;
            }
            static object GetIsSyncSource(Models.RecordingItem i) => i;
            /// <summary>
            /// For a null item the result is DateTime.MinValue with false.
            /// </summary>
            static (DateTime, bool) GetStartDate(Models.RecordingItem i)
            {
                if (i == null)
                    return (default, false);
                return (i.StartDate, true);
            }

            static void SetStartDate(Models.RecordingItem i, DateTime v)
            {
                if (i == null)
                    return;
                i.StartDate = v;
            }
            static object GetStartDateSource(Models.RecordingItem i) => i;
            static (double, bool) GetDistance(Models.RecordingItem i)
            {
                if (i == null)
                    return (default, false);
                return (i.Distance, true);
            }

            static void SetDistance(Models.RecordingItem i, double v)
            {
                if (i == null)
                    return;
                i.Distance = v;
            }
            static object GetDistanceSource(Models.RecordingItem i) => i;
            /// <summary>
            /// A null item gives TimeSpan.Zero with false, so only the flag separates it from a
            /// real item with a zero-length duration.
            /// </summary>
            static (TimeSpan, bool) GetDuration(Models.RecordingItem i)
            {
                if (i == null)
                    return (default, false);
                return (i.Duration, true);
            }

            static void SetDuration(Models.RecordingItem i, TimeSpan v)
            {
                if (i == null)
                    return;
                i.Duration = v;
            }
            static object GetDurationSource(Models.RecordingItem i) => i;
            static (double, bool) GetAscend(Models.RecordingItem i)
            {
                if (i == null)
                    return (default, false);
                return (i.Ascend, true);
            }

            /// <summary>
            /// Stores the value as given, with no range check, so any double, including a negative
            /// one, reaches the item unchanged.
            /// </summary>
            static void SetAscend(Models.RecordingItem i, double v)
            {
                if (i == null)
                    return;
                i.Ascend = v;
            }
            static object GetAscendSource(Models.RecordingItem i) => i;
            #endregion
        }
    }
}
