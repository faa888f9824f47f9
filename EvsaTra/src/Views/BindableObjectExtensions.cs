using System.Reflection;
using Xamarin.Forms;

namespace EvsaTra.Views
{
    public static class BindableObjectExtensions
    {
        private static readonly MethodInfo GetContext =
            typeof(BindableObject).GetMethod("GetContext", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// The binding set on the property, or null; Xamarin.Forms keeps it in the property's internal context.
        /// </summary>
        public static Binding GetBinding(this BindableObject bindable, BindableProperty property)
        {
            var context = GetContext.Invoke(bindable, new object[] { property });
            return context?.GetType().GetField("Binding").GetValue(context) as Binding;
        }
    }
}
