// Stand-in for the Acr.UserDialogs package: alerts, confirms, action sheets and prompts go through the
// Xamarin.Forms page alerts of Application.Current.MainPage, so the host answers them; toasts and
// progress are printed to the console.
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void Toast(string message);
        void Toast(ToastConfig config);
        void ShowLoading(string title = null);
        void HideLoading();
        IProgressDialog Loading(string text = null);
        IProgressDialog Progress(string title = null, Action onCancel = null, string cancelText = null, bool show = true);
        IProgressDialog Progress(ProgressDialogConfig config);
        Task AlertAsync(string message, string title = null, string okText = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);
        Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "");
    }

    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }
        int PercentComplete { get; set; }
        void Show();
        void Hide();
    }

    public class ToastConfig
    {
        public ToastConfig(string message) => Message = message;
        public string Message { get; }
        public Color BackgroundColor { get; set; }
    }

    public class ProgressDialogConfig
    {
        public string Title { get; set; }
        public bool IsDeterministic { get; set; } = true;
        public string CancelText { get; set; }
        public Action OnCancel { get; set; }
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string value) { Ok = ok; Value = value; }
        public bool Ok { get; }
        public string Value { get; }
        public string Text => Value;
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogs();

        IProgressDialog loading;

        static Page Page => Application.Current.MainPage;

        public void Toast(string message) => Toast(new ToastConfig(message));

        /// <summary>
        /// Only writes the message to the console, and BackgroundColor is ignored; the real library
        /// shows a toast on screen.
        /// </summary>
        public void Toast(ToastConfig config) => Console.WriteLine($"[toast] {config.Message}");

        public void ShowLoading(string title = null)
        {
            loading?.Hide();
            loading = Loading(title);
        }

        public void HideLoading()
        {
            loading?.Hide();
            loading = null;
        }

        public IProgressDialog Loading(string text = null)
            => Progress(new ProgressDialogConfig { Title = text ?? "Loading", IsDeterministic = false });

        public IProgressDialog Progress(string title = null, Action onCancel = null, string cancelText = null, bool show = true)
        {
            var dialog = new ProgressDialog(new ProgressDialogConfig { Title = title, OnCancel = onCancel, CancelText = cancelText });
            if (show) dialog.Show();
            return dialog;
        }

        public IProgressDialog Progress(ProgressDialogConfig config)
        {
            var dialog = new ProgressDialog(config);
            dialog.Show();
            return dialog;
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
            => Device.InvokeOnMainThreadAsync(() => Page.DisplayAlert(title, message, okText ?? "OK"));

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
            => Device.InvokeOnMainThreadAsync(() => Page.DisplayAlert(title, message, okText ?? "OK", cancelText ?? "Cancel"));

        /// <summary>
        /// cancelToken is ignored here, so the sheet cannot be closed through it as the real
        /// library allows.
        /// </summary>
        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
            => Device.InvokeOnMainThreadAsync(() => Page.DisplayActionSheet(title, cancel, string.IsNullOrEmpty(destructive) ? null : destructive, buttons));

        public async Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "")
        {
            var text = await Device.InvokeOnMainThreadAsync(() => Page.DisplayPromptAsync(title ?? string.Empty, message, okText ?? "OK", cancelText ?? "Cancel", placeholder));
            return new PromptResult(text != null, text);
        }

        /// <summary>
        /// Progress dialogs only write console lines here, and OnCancel and CancelText are never
        /// used; the real library shows a native progress dialog.
        /// </summary>
        class ProgressDialog : IProgressDialog
        {
            readonly ProgressDialogConfig config;
            int percent;
            bool showing;

            public ProgressDialog(ProgressDialogConfig config) => this.config = config;

            public string Title { get => config.Title; set => config.Title = value; }

            public int PercentComplete
            {
                get => percent;
                set
                {
                    percent = value;
                    if (showing && config.IsDeterministic) Console.WriteLine($"[progress] {Title} {percent}%");
                }
            }

            public void Show()
            {
                if (showing) return;
                showing = true;
                Console.WriteLine($"[progress] {Title}");
            }

            public void Hide()
            {
                if (!showing) return;
                showing = false;
                Console.WriteLine($"[progress] {Title} done");
            }

            public void Dispose() => Hide();
        }
    }
}
