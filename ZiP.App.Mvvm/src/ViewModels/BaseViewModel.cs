/*
 * Base for view models that caches one command instance per command property and refreshes command
 * state when properties change. Each CreateCommand or CreateAsyncCommand call is keyed by the
 * calling member's name. A property getter can therefore call it on every read and still return
 * the first instance; delegates passed in later calls are ignored. The constructor subscribes to
 * the model's own PropertyChanged. On each change, a per-type lookup built by reflection from
 * CommandDependsOnAttribute names the commands whose CanExecuteChanged is raised.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using ZiP.App.Mvvm.Input;
using ZiP.App.Mvvm.Input.Interfaces;

namespace ZiP.App.Mvvm.ViewModels
{
    /// <summary>
    ///     View model base: each command is made once per command property (keyed by the caller's name), and
    ///     a command property marked <see cref="CommandDependsOnAttribute" /> re-queries CanExecute when one
    ///     of the named properties changes.
    /// </summary>
    public abstract class BaseViewModel : ObservableObject
    {
        /// <summary>
        /// Static and keyed by concrete type, so the attribute scan runs once per type rather than
        /// once per instance.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, ILookup<string, string>> DependentCommands =
            new ConcurrentDictionary<Type, ILookup<string, string>>();

        private readonly ConcurrentDictionary<string, ICanExecuteChangedAwareCommand> _commands =
            new ConcurrentDictionary<string, ICanExecuteChangedAwareCommand>();

        protected BaseViewModel()
        {
            PropertyChanged += RaiseDependentCommands;
        }

        protected abstract IScheduler UIThreadScheduler { get; }

        protected ICommand CreateCommand(Action execute, Func<bool> canExecute = null,
            [CallerMemberName] string name = null) =>
            GetOrCreate(name, () => new Command(execute, canExecute));

        protected ICommand CreateCommand<T>(Action<T> execute, Func<T, bool> canExecute = null,
            [CallerMemberName] string name = null) =>
            GetOrCreate(name, () => new Command<T>(execute, canExecute));

        /// <summary>
        /// The name is forwarded explicitly so the cache key stays the original caller's member
        /// name, not this method's.
        /// </summary>
        protected IAsyncCommand CreateAsyncCommand(Func<Task> execute, Func<bool> canExecute = null,
            bool allowsMultipleExecutions = true, [CallerMemberName] string name = null) =>
            CreateAsyncCancellationCommand(_ => execute(), canExecute, allowsMultipleExecutions, name);

        protected IAsyncCommand CreateAsyncCommand(Func<Task> execute, bool allowsMultipleExecutions,
            [CallerMemberName] string name = null) =>
            CreateAsyncCommand(execute, null, allowsMultipleExecutions, name);

        protected IAsyncCommand CreateAsyncCommand<T>(Func<T, Task> execute, Func<T, bool> canExecute = null,
            bool allowsMultipleExecutions = true, [CallerMemberName] string name = null) =>
            GetOrCreate(name, () => new AsyncCommand<T>((p, _) => execute(p), canExecute, allowsMultipleExecutions));

        protected IAsyncCommand CreateAsyncCancellationCommand(Func<CancellationToken, Task> execute,
            Func<bool> canExecute = null, bool allowsMultipleExecutions = true,
            [CallerMemberName] string name = null) =>
            GetOrCreate(name, () => new AsyncCommand(execute, canExecute, allowsMultipleExecutions));

        /// <summary>
        /// A name must always be used with the same command type; otherwise this cast throws
        /// InvalidCastException.
        /// </summary>
        private TCommand GetOrCreate<TCommand>(string name, Func<TCommand> create)
            where TCommand : ICanExecuteChangedAwareCommand =>
            (TCommand)_commands.GetOrAdd(name, _ => create());

        private void RaiseDependentCommands(object sender, PropertyChangedEventArgs e)
        {
            var dependents = DependentCommands.GetOrAdd(GetType(), type => type.GetProperties()
                .SelectMany(p => (p.GetCustomAttribute<CommandDependsOnAttribute>()?.PropertyNames ?? new string[0])
                    .Select(dependency => (dependency, command: p.Name)))
                .ToLookup(x => x.dependency, x => x.command));

            // A null PropertyName maps to the empty key, which matches only attributes listing an
            // empty name. Commands whose property has never been read are not in _commands and are
            // skipped.
            foreach (var commandName in dependents[e.PropertyName ?? string.Empty])
            {
                if (_commands.TryGetValue(commandName, out var command)) command.RaiseCanExecuteChanged();
            }
        }
    }
}
