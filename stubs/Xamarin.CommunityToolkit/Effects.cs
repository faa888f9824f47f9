// Stand-in for the Xamarin.CommunityToolkit TouchEffect: the touch settings are kept as attached
// properties; there is no screen to touch.
using System.Windows.Input;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Effects
{
    public static class TouchEffect
    {
        /// <summary>
        /// No touch ever runs Command in this stub; the toolkit's TouchEffect runs it when the
        /// element is tapped.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(TouchEffect), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.CreateAttached("CommandParameter", typeof(object), typeof(TouchEffect), null);
        public static readonly BindableProperty NativeAnimationProperty = BindableProperty.CreateAttached("NativeAnimation", typeof(bool), typeof(TouchEffect), false);
        public static readonly BindableProperty NativeAnimationColorProperty = BindableProperty.CreateAttached("NativeAnimationColor", typeof(Color), typeof(TouchEffect), Color.Default);

        public static ICommand GetCommand(BindableObject b) => (ICommand)b.GetValue(CommandProperty);
        public static object GetCommandParameter(BindableObject b) => b.GetValue(CommandParameterProperty);
        public static bool GetNativeAnimation(BindableObject b) => (bool)b.GetValue(NativeAnimationProperty);
        public static void SetNativeAnimation(BindableObject b, bool value) => b.SetValue(NativeAnimationProperty, value);
        public static Color GetNativeAnimationColor(BindableObject b) => (Color)b.GetValue(NativeAnimationColorProperty);
        public static void SetNativeAnimationColor(BindableObject b, Color value) => b.SetValue(NativeAnimationColorProperty, value);
    }
}
