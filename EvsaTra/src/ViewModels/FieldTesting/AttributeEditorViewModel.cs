/*
 * Holds one editable attribute value (the attribute description, its id, key, change date and the
 * value itself) for binding in a field-testing editor, and reports edits through the base class.
 * Each setter follows the same pattern: it ignores a value equal to the current one, stores the
 * new value, sets IsChanged and raises PropertyChanged for that property.
 */
using System;
using EvsaTra.Api;
using SportPortal.Core.FieldTesting;
using ZiP.App.Mvvm.Models.Base;

namespace EvsaTra.ViewModels.FieldTesting
{
    public class AttributeEditorViewModel : EditableAndValidatableBase, IAttributeValue
    {
        private ComponentAttributeDto attribute;

        public AttributeEditorViewModel()
        {
            // Puts Attribute on the base class's list of properties that change detection ignores.
            ChangeDetectionIgnoredProperties.Add(nameof(Attribute));
        }

        public ComponentAttributeDto Attribute
        {
            get => attribute;
            set
            {
                // Equals here is object.Equals, so two references to the same DTO or equal
                // instances count as no change and raise no event.
                if (Equals(attribute, value))
                    return;
                attribute = value;

                IsChanged = true;

                OnPropertyChanged(nameof(Attribute));
            }
        }

        private Guid id;

        public Guid Id
        {
            get => id;
            set
            {
                if (id == value)
                    return;
                id = value;

                IsChanged = true;

                OnPropertyChanged(nameof(Id));
            }
        }

        private Guid key;

        public Guid Key
        {
            get => key;
            set
            {
                if (key == value)
                    return;
                key = value;

                IsChanged = true;

                OnPropertyChanged(nameof(Key));
            }
        }

        private DateTime? changeDate;

        public DateTime? ChangeDate
        {
            get => changeDate;
            set
            {
                // The getter is compared rather than the field, but both return the same stored
                // date, and two nulls count as equal.
                if (Equals(ChangeDate, value))
                    return;
                changeDate = value;

                IsChanged = true;

                OnPropertyChanged(nameof(ChangeDate));
            }
        }

        private object value;

        public object Value
        {
            get => value;
            set
            {
                // Boxed values compare by content, so setting a boxed 5 over a boxed 5 is skipped,
                // while 5 over 5.0 counts as a change because the types differ.
                if (Equals(this.value, value))
                    return;
                this.value = value;

                IsChanged = true;

                OnPropertyChanged(nameof(Value));
            }
        }
    }
}
