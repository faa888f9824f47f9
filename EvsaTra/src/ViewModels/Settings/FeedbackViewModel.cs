/*
 * Collects user feedback in a FeedBackModel and posts it through the API client. Each time the
 * page appears a fresh empty model is created; its property changes are forwarded as changes of
 * Feedback and, apart from the HasErrors, IsChanged and IsEditing flags, start a throttled
 * validation run. Sending maps the model to the API's UserFeedback type with a mapper obtained on
 * each send, and is enabled only while the model has no errors and has been changed.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using AutoMapper;
using FluentValidation.Results;
using GalaSoft.MvvmLight;
using Microsoft.Extensions.Logging;
using EvsaTra.Api.Models;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Models;
using EvsaTra.ViewModels.Base;
using EvsaTra.Validators;
using ZiP.App.Mvvm.Input;

namespace EvsaTra.ViewModels.Settings
{
    public class FeedbackViewModel : EvsaTraViewModelBase
    {
        #region Fields

        [Preserve]
        private readonly Func<IMapper> mapperFunc;
        /// <summary>
        /// Built once in the constructor; its lambda reads Feedback when validation runs, so a
        /// replaced model is validated from then on.
        /// </summary>
        private readonly Throttler<ValidationResult> feedBackValidationThrottler;
        private FeedBackModel feedback;

        #endregion

        #region Constructors

        public FeedbackViewModel(
            Func<IMapper> mapperFunc,
            FeedbackValidator feedbackValidator,
            ILoggerFactory loggerFactory)
            : base(loggerFactory)
        {
            this.mapperFunc = mapperFunc;

            feedBackValidationThrottler = CreateValidationThrottler(feedbackValidator, () => Feedback);
        }

        #endregion

        #region Methods

        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            await base.OnAppearingAsync(arg);

            Feedback = new FeedBackModel
            {
            };
        }

        #endregion

        #region Methods

        private void OnFeedbackPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(Feedback));
            // Changes of the three status flags are skipped, so only edits of the feedback
            // contents start validation.
            if (e.PropertyName is not (nameof(Feedback.HasErrors) or nameof(Feedback.IsChanged)
                or nameof(Feedback.IsEditing)))
            {
                feedBackValidationThrottler.Invoke();
            }
        }

        #endregion

        #region Properties

        public FeedBackModel Feedback
        {
            get => feedback;
            set
            {
                if (!Equals(feedback, value))
                {
                    if (feedback != null)
                        feedback.PropertyChanged -= OnFeedbackPropertyChanged;
                    if (value != null)
                        value.PropertyChanged += OnFeedbackPropertyChanged;

                    feedback = value;

                    RaisePropertyChanged(nameof(SendCommand));
                    RaisePropertyChanged();
                }
            }
        }

        #endregion

        #region Commands

        [CommandDependsOn(nameof(Feedback))]
        public ICommand SendCommand => CreateCommand(async () =>
            {
                // ok stays false unless the post reports success, so both an exception and a false
                // result end in the error snackbar.
                var ok = false;

                IProgressDialog dlg = null;

                try
                {
                    IsBusy = true;

                    dlg = Dialogs.Loading("Feedback wird gesendet...");

                    var userFeedback = mapperFunc().Map<UserFeedback>(Feedback);

                    ok = await Client.PostFeedbackAsync(userFeedback);
                }
                catch (Exception e)
                {
                    Logger.LogError(e, "Error sending feedback");
                }
                finally
                {
                    // IsBusy is reset and the dialog closed here, so both happen even when mapping
                    // or posting throws.
                    IsBusy = false;
                    dlg?.Hide();
                    dlg?.Dispose();
                }

                if (!ok)
                    Snackbar.ShowError("Feedback konnte nicht gesendet werden!");
            },
            () => Feedback != null && !Feedback.HasErrors && Feedback.IsChanged);

        #endregion
    }
}
