// Stand-in for the C# markup helpers (Xamarin.Forms.Markup) that built pages in code: fluent
// Bind, grid placement and Invoke, set through Xamarin.Forms' own API.
using System;
using Xamarin.Forms;

namespace Xamarin.Forms.Markup
{
    /// <summary>
    /// Unlike Xamarin.Forms' own markup helpers, these run without the Markup_Experimental flag
    /// being set, and Bind takes no targetNullValue or fallbackValue.
    /// </summary>
    public static class ElementExtensions
    {
        public static TBindable Bind<TBindable>(this TBindable bindable, BindableProperty targetProperty, string path = ".",
            BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null, object source = null)
            where TBindable : BindableObject
        {
            bindable.SetBinding(targetProperty, new Binding(path, mode, converter, converterParameter, stringFormat, source));
            return bindable;
        }

        public static TBindable Invoke<TBindable>(this TBindable bindable, Action<TBindable> action)
        {
            action(bindable);
            return bindable;
        }

        public static TView Row<TView>(this TView view, int row) where TView : BindableObject
        {
            Grid.SetRow(view, row);
            return view;
        }

        public static TView Column<TView>(this TView view, int column) where TView : BindableObject
        {
            Grid.SetColumn(view, column);
            return view;
        }

        public static TView RowSpan<TView>(this TView view, int span) where TView : BindableObject
        {
            Grid.SetRowSpan(view, span);
            return view;
        }

        public static TView ColumnSpan<TView>(this TView view, int span) where TView : BindableObject
        {
            Grid.SetColumnSpan(view, span);
            return view;
        }
    }
}
