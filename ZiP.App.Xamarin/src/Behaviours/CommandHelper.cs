/*
 * Lets XAML attach commands to a page's Appearing and Disappearing events. Setting either attached
 * property calls Hook, which rebinds the shared static handlers. When the event fires, a handler
 * reads the page's current command. It runs that command with a null parameter, and only if
 * CanExecute(null) is true.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZiP.App.Xamarin.Behaviours
{
    /// <summary>
    ///     Attached commands of a page, executed when the page appears or disappears.
    /// </summary>
    public static class CommandHelper
    {
        public static readonly BindableProperty AppearingCommandProperty = BindableProperty.CreateAttached(
            "AppearingCommand", typeof(ICommand), typeof(CommandHelper), null,
            propertyChanged: (bindable, oldValue, newValue) => Hook(bindable));

        public static readonly BindableProperty DisappearingCommandProperty = BindableProperty.CreateAttached(
            "DisappearingCommand", typeof(ICommand), typeof(CommandHelper), null,
            propertyChanged: (bindable, oldValue, newValue) => Hook(bindable));

        public static ICommand GetAppearingCommand(BindableObject view) =>
            (ICommand)view.GetValue(AppearingCommandProperty);

        public static void SetAppearingCommand(BindableObject view, ICommand value) =>
            view.SetValue(AppearingCommandProperty, value);

        public static ICommand GetDisappearingCommand(BindableObject view) =>
            (ICommand)view.GetValue(DisappearingCommandProperty);

        public static void SetDisappearingCommand(BindableObject view, ICommand value) =>
            view.SetValue(DisappearingCommandProperty, value);

        private static void Hook(BindableObject bindable)
        {
            // On anything but a Page, the values are stored but never executed.
            if (!(bindable is Page page)) return;
            // Unsubscribing first keeps repeated sets from adding duplicate handlers; removing a
            // handler that was never added has no effect.
            page.Appearing -= OnAppearing;
            page.Disappearing -= OnDisappearing;
            // Subscribing only for non-null commands means setting a property back to null
            // detaches its handler.
            if (GetAppearingCommand(page) != null) page.Appearing += OnAppearing;
            if (GetDisappearingCommand(page) != null) page.Disappearing += OnDisappearing;
        }

        private static void OnAppearing(object sender, EventArgs e) =>
            Execute(GetAppearingCommand((BindableObject)sender));

        private static void OnDisappearing(object sender, EventArgs e) =>
            Execute(GetDisappearingCommand((BindableObject)sender));

        private static void Execute(ICommand command)
        {
            if (command != null && command.CanExecute(null)) command.Execute(null);
        }
    }
}
