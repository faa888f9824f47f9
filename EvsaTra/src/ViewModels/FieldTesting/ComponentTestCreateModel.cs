/*
 * Editable model for a new component test. Each setter ignores an unchanged value (strings are
 * compared ordinally). Otherwise it stores the new value, sets IsChanged and raises a property
 * change. Reset clears the text fields and restores the current year.
 */
using System;
using ZiP.App.Mvvm.Models.Base;

namespace EvsaTra.ViewModels.FieldTesting
{
    public class ComponentTestCreateModel : EditableAndValidatableBase
    {
        /// <summary>
        /// Defaults to the current year when the model is constructed.
        /// </summary>
        private int modelYear = DateTime.Now.Year;
        private string manufacturer;
        private string modelName;
        private string componentType;

        public string Manufacturer
        {
            get => manufacturer;
            set
            {
                if (string.Equals(manufacturer, value, StringComparison.Ordinal))
                    return;

                manufacturer = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        public string ModelName
        {
            get => modelName;
            set
            {
                if (string.Equals(modelName, value, StringComparison.Ordinal))
                    return;

                modelName = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        public int ModelYear
        {
            get => modelYear;
            set
            {
                if (modelYear == value)
                    return;

                modelYear = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        public string ComponentType
        {
            get => componentType;
            set
            {
                if (string.Equals(componentType, value, StringComparison.Ordinal))
                    return;

                componentType = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Reset goes through the setters, so each cleared field raises its notification and sets
        /// IsChanged. ComponentType is left unchanged.
        /// </summary>
        public void Reset()
        {
            Manufacturer = "";
            ModelName = "";
            ModelYear = DateTime.Now.Year;
        }
    }
}
