namespace EvsaTra.ViewModels.FieldTesting
{
    /// <summary>
    /// Short coloured notes at the bottom of the current page.
    /// </summary>
    public interface ISnackbarService
    {
        void ShowError(string message);

        void ShowInfo(string message);

        void ShowWarning(string message);

        void ShowSuccess(string message);
    }
}
