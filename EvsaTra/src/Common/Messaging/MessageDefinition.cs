using System;

namespace EvsaTra.Common.Messaging
{
    /// <summary>
    /// A typed message for the <see cref="Xamarin.Forms.IMessagingCenter" />: fixes sender and argument type
    /// and carries a message name of its own, so only subscribers of this definition receive it.
    /// </summary>
    public class MessageDefinition<TSender, TArgs> where TSender : class
    {
        public string Message { get; } = $"{typeof(TSender).FullName}:{Guid.NewGuid():N}";
    }
}
