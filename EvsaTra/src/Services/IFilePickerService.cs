/*
 * File picking contract: an availability flag and two PickAsync overloads filtered by extensions,
 * one returning a list of strings and one returning a single string.
 */
using EvsaTra.Core;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvsaTra.Services
{
    public interface IFilePickerService
    {
        bool IsAvailable { get; }
        Task<Result<IReadOnlyList<string>>> PickAsync(string title, bool allowMultiple, params string[] extensionFilter);
        /// <summary>
        /// A call with only strings, such as PickAsync("t", "a"), binds here because the other
        /// overload needs a bool second.
        /// </summary>
        Task<Result<string>> PickAsync(string title, params string[] extensionFilter);
    }
}
