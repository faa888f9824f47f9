// Stand-in for Xamarin.Essentials' MainThread: the work goes to Xamarin.Forms' main thread when Forms is
// loaded and set up (the host sets its platform services), otherwise it runs inline.
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        private static readonly MethodInfo FormsInvoke = Type.GetType("Xamarin.Forms.Device, Xamarin.Forms.Core")
            ?.GetMethod("InvokeOnMainThreadAsync", new[] { typeof(Func<Task>) });

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask)
        {
            try
            {
                if (FormsInvoke != null) return (Task)FormsInvoke.Invoke(null, new object[] { funcTask });
            }
            catch (TargetInvocationException)
            {
                // Forms is not set up: no main thread to hand the work to.
            }
            return funcTask();
        }
    }
}
