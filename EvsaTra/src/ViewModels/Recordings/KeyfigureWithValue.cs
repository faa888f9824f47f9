/*
 * Pairs a Keyfigure with an untyped value, raising change notifications for bound views whenever
 * either property is reassigned.
 */
using PropertyChanged;
using EvsaTra.Core;

namespace EvsaTra.ViewModels.Recordings
{
    [AddINotifyPropertyChangedInterface]
    public class KeyfigureWithValue
    {
        public KeyfigureWithValue(Keyfigure keyfigure, object value)
        {
            Keyfigure = keyfigure;
            Value = value;
        }

        public Keyfigure Keyfigure { get; set; }
        /// <summary>
        /// Typed as object, so consumers must cast it themselves.
        /// </summary>
        public object Value { get; set; }
    }
}
