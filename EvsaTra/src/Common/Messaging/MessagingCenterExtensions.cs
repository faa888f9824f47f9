/*
 * Gives the messaging center typed send and subscribe calls keyed by a message definition, plus a
 * yes/no prompt. Send and Subscribe both use the definition's own message name, so a sender and a
 * subscriber must share the same definition instance to meet.
 */
using System;
using System.Threading.Tasks;
using EvsaTra.Resources;
using Xamarin.Forms;

namespace EvsaTra.Common.Messaging
{
    public static class MessagingCenterExtensions
    {
        public static void Send<TSender, TArgs>(this IMessagingCenter messagingCenter, TSender sender,
            MessageDefinition<TSender, TArgs> definition, TArgs args) where TSender : class
        {
            messagingCenter.Send(sender, definition.Message, args);
        }

        /// <summary>
        /// Subscribes to a typed message; disposing the result unsubscribes.
        /// </summary>
        public static IDisposable Subscribe<TSender, TArgs>(this IMessagingCenter messagingCenter, object subscriber,
            MessageDefinition<TSender, TArgs> definition, Action<TSender, TArgs> callback) where TSender : class
        {
            messagingCenter.Subscribe(subscriber, definition.Message, callback);
            // The returned handle removes exactly this subscriber's registration for this
            // definition when disposed.
            return new Subscription(() => messagingCenter.Unsubscribe<TSender, TArgs>(subscriber, definition.Message));
        }

        /// <summary>
        /// Asks the user a yes/no question on the given page and returns the answer as T.
        /// </summary>
        public static async Task<T> Ask<T>(this IMessagingCenter messagingCenter, Page page, string question)
        {
            var answer = await page.DisplayAlert(null, question, AppResources.CommonYes, AppResources.CommonNo);
            // The alert's bool answer is converted to T, for example T = string gives "True" or
            // "False", and T = int gives 1 or 0.
            return (T)Convert.ChangeType(answer, typeof(T));
        }

        private sealed class Subscription : IDisposable
        {
            private Action unsubscribe;

            public Subscription(Action unsubscribe) => this.unsubscribe = unsubscribe;

            public void Dispose()
            {
                // The action is cleared after the first call, so disposing twice unsubscribes only
                // once.
                unsubscribe?.Invoke();
                unsubscribe = null;
            }
        }
    }
}
