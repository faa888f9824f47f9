/*
 * Holds the values entered for a new field test and reports edits to data-bound views. Each
 * property setter compares the new value with the stored one and returns early when they match;
 * otherwise it stores the value, sets IsChanged and raises a property-changed notification. Reset
 * assigns defaults through those same setters, so a reset is flagged and notified like a user
 * edit.
 */
namespace EvsaTra.ViewModels.FieldTesting
{
    using System;

    using ZiP.App.Mvvm.Models.Base;

    public class FieldTestCreateModel : EditableAndValidatableBase
    {
        /// <summary>
        /// Starts as true, and Reset sets it to true again, so a new test counts as an e-bike until
        /// unchecked.
        /// </summary>
        private bool isEbike = true;
        private string testName;
        private string manufacturer;
        private string modelName;
        private int modelYear;
        private DateTime startDate;

        public string TestName
        {
            get
            {
                return this.testName;
            }

            set
            {
                // Ordinal comparison is case-sensitive, so changing "bike" to "Bike" counts as an
                // edit, and null versus "" also counts as one.
                if (string.Equals(this.testName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.testName = value;
                this.IsChanged = true;
                this.OnPropertyChanged(nameof(this.TestName));
            }
        }

        public string Manufacturer
        {
            get
            {
                return this.manufacturer;
            }

            set
            {
                if (string.Equals(this.manufacturer, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.manufacturer = value;
                this.IsChanged = true;
                this.OnPropertyChanged(nameof(this.Manufacturer));
            }
        }

        public string ModelName
        {
            get
            {
                return this.modelName;
            }

            set
            {
                if (string.Equals(this.modelName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.modelName = value;
                this.IsChanged = true;
                this.OnPropertyChanged(nameof(this.ModelName));
            }
        }

        public int ModelYear
        {
            get
            {
                return this.modelYear;
            }

            set
            {
                if (this.modelYear == value)
                {
                    return;
                }

                this.modelYear = value;
                this.IsChanged = true;
                this.OnPropertyChanged(nameof(this.ModelYear));
            }
        }

        public DateTime StartDate
        {
            get
            {
                return this.startDate;
            }

            set
            {
                // DateTime equality compares ticks only, so two values differing only in Kind are
                // treated as unchanged.
                if (DateTime.Equals(this.startDate, value))
                {
                    return;
                }

                this.startDate = value;
                this.IsChanged = true;
                this.OnPropertyChanged(nameof(this.StartDate));
            }
        }

        public bool IsEbike
        {
            get
            {
                return this.isEbike;
            }

            set
            {
                if (this.isEbike == value)
                {
                    return;
                }

                this.isEbike = value;
                this.IsChanged = true;
                this.OnPropertyChanged(nameof(this.IsEbike));
            }
        }

        /// <summary>
        /// The string fields start as null, so assigning "" here counts as a change, and Reset sets
        /// IsChanged to true rather than clearing it.
        /// </summary>
        public void Reset()
        {
            this.TestName = "";
            this.Manufacturer = "";
            this.ModelName = "";
            this.ModelYear = System.DateTime.Now.Year;
            // Now includes the time of day, so StartDate is set to a new value on nearly every
            // call.
            this.StartDate = System.DateTime.Now;
            this.IsEbike = true;
        }
    }
}
