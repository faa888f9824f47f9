/*
 * A map from KeyfigureType to a boxed value, with typed Get and Set helpers that use a
 * Keyfigure<T>'s Type as the key. CreateDefault seeds the values for cockpit keyfigures, and Copy
 * duplicates the map into a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvsaTra.Core
{
    public class KeyfigureData
    {
        private readonly Dictionary<KeyfigureType, object> values = new Dictionary<KeyfigureType, object>();

        public object this[KeyfigureType type]
        {
            // A missing type reads as null rather than throwing, and assigning null keeps the key
            // with a null value.
            get => values.TryGetValue(type, out object value) ? value : null;
            set => values[type] = value;
        }

        public static KeyfigureData CreateDefault()
        {
            var data = new KeyfigureData();

            // Only keyfigures with ShowInCockpit get an entry, so every other type reads as null.
            foreach (var k in Keyfigures.AllKeyfigures.Where(x => x.ShowInCockpit))
            {
                data[k.Type] = k.DefaultValue;
            }

            return data;
        }

        public T Get<T>(Keyfigure<T> kf)
        {

            var value = this[kf.Type];
            if (value == null)
            {
                return default(T);
            }

            // An unset or null entry returns default(T), for example 0 for int. A stored value of
            // another type throws InvalidCastException on this cast.
            return (T)value;
        }

        public void Set<T>(Keyfigure<T> kf, T value)
        {
            this[kf.Type] = value;
        }

        /// <summary>
        /// Only the dictionary entries are copied, so reference-type values stay shared between the
        /// original and the copy.
        /// </summary>
        public KeyfigureData Copy()
        {
            var data = new KeyfigureData();

            foreach (var v in this.values)
            {
                data.values.Add(v.Key, v.Value);
            }

            return data;
        }
    }
}
