/*
 * Adds edit sessions and per-property validation errors to a model. Edit snapshots the subclass's
 * readable, writable, non-indexed public properties. Each later OnPropertyChanged for a
 * snapshotted property recomputes IsChanged by comparing every current value with the snapshot, so
 * setters must raise that notification for changes to be seen. Revert writes the snapshot back
 * through reflection, while Commit just drops it; both reset IsChanged. Each error change raises
 * ErrorsChanged and a HasErrors notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZiP.App.Mvvm.Models.Base
{
    /// <summary>
    ///     A model edited in sessions: <see cref="Edit" /> keeps the values of its public properties,
    ///     <see cref="Commit" /> accepts them, <see cref="Revert" /> restores them. While editing,
    ///     <see cref="IsChanged" /> tells whether a kept value differs. Validation errors are kept per property.
    /// </summary>
    public abstract class EditableAndValidatableBase : IValidatable
    {
        private readonly Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();
        private Dictionary<string, object> _original;
        private bool _isChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        ///     Properties that are neither kept by <see cref="Edit" /> nor compared for <see cref="IsChanged" />.
        /// </summary>
        protected ICollection<string> ChangeDetectionIgnoredProperties { get; } = new HashSet<string>();

        public bool IsChanged
        {
            get => _isChanged;
            set
            {
                if (_isChanged == value) return;
                _isChanged = value;
                OnPropertyChanged();
            }
        }

        public bool IsEditing => _original != null;

        public bool HasErrors => _errors.Count > 0;

        public void Edit()
        {
            // Excluding base-declared properties keeps IsChanged out of the snapshot. Values are
            // stored as references, so an object mutated in place still equals its snapshot; only
            // reassignment counts as a change.
            _original = GetType().GetProperties()
                .Where(p => p.DeclaringType != typeof(EditableAndValidatableBase) && p.CanRead && p.CanWrite &&
                            p.GetIndexParameters().Length == 0 && !ChangeDetectionIgnoredProperties.Contains(p.Name))
                .ToDictionary(p => p.Name, p => p.GetValue(this));
            IsChanged = false;
            OnPropertyChanged(nameof(IsEditing));
        }

        public virtual void Commit()
        {
            EndEdit();
        }

        public void Revert()
        {
            if (_original != null)
            {
                // Setters that raise notifications recompute IsChanged during this loop; EndEdit
                // then resets it to false.
                foreach (var value in _original) GetType().GetProperty(value.Key).SetValue(this, value.Value);
            }

            EndEdit();
        }

        public IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name returns all errors of all properties, flattened into one new
            // list.
            if (string.IsNullOrEmpty(propertyName)) return _errors.Values.SelectMany(x => x).ToList();

            // A known property returns the stored list itself; an unknown one gets a new empty
            // list.
            return _errors.TryGetValue(propertyName, out var errors) ? errors : new List<string>();
        }

        public void AddErrors(string key, IEnumerable<string> errors)
        {
            // Errors for a key accumulate across calls until ClearErrors removes them.
            if (!_errors.TryGetValue(key, out var list)) _errors[key] = list = new List<string>();
            list.AddRange(errors);
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(key));
            OnPropertyChanged(nameof(HasErrors));
        }

        public void ClearErrors()
        {
            // Keys are copied before clearing so that ErrorsChanged can still be raised for each
            // property that had errors.
            var keys = _errors.Keys.ToList();
            _errors.Clear();
            foreach (var key in keys) ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(key));
            OnPropertyChanged(nameof(HasErrors));
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            if (_original != null && propertyName != null && _original.ContainsKey(propertyName))
            {
                // Example: with snapshot {Name: "a"}, setting Name to "b" makes IsChanged true,
                // and setting it back to "a" makes it false again.
                IsChanged = _original.Any(x => !Equals(GetType().GetProperty(x.Key).GetValue(this), x.Value));
            }
        }

        private void EndEdit()
        {
            _original = null;
            IsChanged = false;
            OnPropertyChanged(nameof(IsEditing));
        }
    }
}
