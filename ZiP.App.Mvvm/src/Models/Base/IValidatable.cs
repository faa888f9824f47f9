/*
 * Models that notify property changes and hold validation errors, added per key or cleared.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ZiP.App.Mvvm.Models.Base
{
    public interface IValidatable : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        void AddErrors(string key, IEnumerable<string> errors);

        void ClearErrors();
    }
}
