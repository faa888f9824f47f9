namespace ZiP.App.Xamarin.Views
{
    /// <summary>
    ///     A view that shows a view model of the given type.
    /// </summary>
    public interface IViewFor<TViewModel>
    {
        TViewModel ViewModel { get; }
    }
}
