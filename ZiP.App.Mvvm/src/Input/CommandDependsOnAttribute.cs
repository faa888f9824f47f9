using System;

namespace ZiP.App.Mvvm.Input
{
    /// <summary>
    ///     Marks a command property whose CanExecute is queried again when one of the named properties changes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CommandDependsOnAttribute : Attribute
    {
        public CommandDependsOnAttribute(params string[] propertyNames)
        {
            PropertyNames = propertyNames;
        }

        public string[] PropertyNames { get; }
    }
}
