using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using AutoMapper;
using CommonServiceLocator;
using FluentValidation;
using FluentValidation.Results;
using GalaSoft.MvvmLight;
using EvsaTra.Api;
using EvsaTra.Config;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Models;
using EvsaTra.Resources;
using EvsaTra.Sensors;
using EvsaTra.Services;
using EvsaTra.ViewModels.FieldTesting;
using EvsaTra.ViewModels.Startup;
using Xamarin.Forms;
using ZiP.App.Mvvm.Input;
using ZiP.App.Mvvm.Input.Interfaces;
using ZiP.App.Mvvm.Models.Base;
using ZiP.App.Mvvm.Models.Wrappers;
using ZiP.App.Mvvm.ViewModels;
using ZiP.App.Xamarin.Services.Interfaces;
using Microsoft.Extensions.Logging;
using Autofac;
using System.Collections.Immutable;

namespace EvsaTra.ViewModels.Base
{
  public class EvsaTraViewModelBase : BaseViewModel, IDisposable
  {
    protected readonly ILogger Logger;
    private bool _isBusy;
    private bool _isInitialized;
    private INetworkStatusService networkStatusService;
    private IEvsaTraClient _client;
    private EquipmentService _equipmentService;
    private IMessagingCenter _messagingService;
    private IAppStateService _appStateService;
    private IShellService _shellService;
    private RouteService _routeService;
    private ActivityMediaService _activityMediaService;
    private Acr.UserDialogs.IUserDialogs _dialogs;
    private IMediaService _mediaService;
    private ITrackingServiceWrapper _trackingManager;
    private IGpsStatusService _gpsStatusService;
    private IAuthService _authService;
    private ActivityService _activityService;
    private Func<IMapper> _mapperFactory;
    private IDataTransformerService _dataTransformerService;
    private FieldTestService _fieldTestService;
    private ITileCache _tileCache;
    private IOfflineCache _offlineCache;
    private bool disposed;
    private IEvsaTraSensorService _sensorService;
    private IEvsaTraTrackingService _trackingService;
    private ISnackbarService _snackbar;

    public string PreviousPage => Shell.Current.Navigation.
        NavigationStack.Count >= 1
          ? Shell.Current.Navigation.NavigationStack[Shell.Current.Navigation.NavigationStack.Count - 1]?.Title ?? AppResources.Navigation_Back
          : AppResources.Navigation_Back;

    /// <summary>
    /// Service locator for dependency injection
    /// </summary>
    public static IServiceLocator Locator { get; set; } = DependencyConfig.Instance;

    /// <summary>
    /// The UI thread scheduler
    /// </summary>
    private readonly Lazy<SynchronizationContextScheduler> uiThreadSchedulerLazy =
      new Lazy<SynchronizationContextScheduler>(() => new SynchronizationContextScheduler(SynchronizationContext.Current));

    public EvsaTraViewModelBase(ILogger logger)
    {
      Logger = logger;
      SubscribeToEvents();
    }

    public EvsaTraViewModelBase(ILoggerFactory loggerFactory)
    {
      if (loggerFactory == null) throw new ArgumentNullException(nameof(loggerFactory));
      this.Logger = loggerFactory.CreateLogger(this.GetType());
      SubscribeToEvents();
    }

    private void SubscribeToEvents()
    {
      MessagingCenter.Subscribe<object>(this, "Sleep", Sleep);
      MessagingCenter.Subscribe<object>(this, "Resume", Resume);
      MessagingCenter.Subscribe<object>(this, "Start", Start);
      PropertyChanged += ViewModelPropertyChanged;
    }

    #region Services

    protected INetworkStatusService NetworkStatusService => GetRequiredService(ref networkStatusService);

    protected IEvsaTraClient Client => GetRequiredService(ref _client);

    protected EquipmentService EquipmentService => GetRequiredService(ref _equipmentService);

    protected IMessagingCenter MessagingCenter => GetRequiredService(ref _messagingService);

    protected IAppStateService AppStateService => GetRequiredService(ref _appStateService);

    protected RouteService RouteService => GetRequiredService(ref _routeService);

    protected ActivityMediaService ActivityMediaService => GetRequiredService(ref _activityMediaService);

    protected ActivityService ActivityService => GetRequiredService(ref _activityService);

    protected Acr.UserDialogs.IUserDialogs Dialogs => GetRequiredService(ref _dialogs);

    protected ISnackbarService Snackbar => GetRequiredService(ref _snackbar);

    protected IMediaService MediaService => GetRequiredService(ref _mediaService);

    protected ITrackingServiceWrapper TrackingManager => GetRequiredService(ref _trackingManager);

    protected IGpsStatusService GpsStatusService => GetRequiredService(ref _gpsStatusService);

    protected IShellService ShellService => GetRequiredService(ref _shellService);

    protected IAuthService AuthService => GetRequiredService(ref _authService);

    protected Func<IMapper> MapperFactory => GetRequiredService(ref _mapperFactory);

    protected IDataTransformerService DataTransformer => GetRequiredService(ref _dataTransformerService);

    protected FieldTestService FieldTestService => GetRequiredService(ref _fieldTestService);

    protected ITileCache TileCache => GetRequiredService(ref _tileCache);

    protected IOfflineCache OfflineCache => GetRequiredService(ref _offlineCache);

    protected IEvsaTraSensorService SensorService => GetRequiredService(ref _sensorService);

    protected IEvsaTraTrackingService TrackingService => GetRequiredService(ref _trackingService);

    #endregion Services

    public bool IsDebugModeEnabled
    {
      get
      {
#if DEBUG
        return true;
#else
        return false;
#endif
      }
    }

    public bool IsBusy
    {
      get => _isBusy;
      protected set
      {
        if (_isBusy != value)
        {
          _isBusy = value;
          RaisePropertyChanged(nameof(IsBusy));
        }
      }
    }

    public IAsyncCommand AppearingCommand => CreateAsyncCancellationCommand(OnAppearingAsync);

    public virtual IAsyncCommand DisappearingCommand => CreateAsyncCancellationCommand(OnDisappearingAsync);

    /// <summary>
    /// Gets the UI thread scheduler. This is a lazy property to ensure it is only retrieved once the context has been set
    /// as it may change during app initialization
    /// </summary>
    protected sealed override IScheduler UIThreadScheduler => uiThreadSchedulerLazy.Value;

    /// <summary>
    /// Gets a value indicating whether this instance has been disposed.
    /// </summary>
    /// <value><c>true</c> if disposed; otherwise, <c>false</c>.</value>
    public bool Disposed => disposed;

    ~EvsaTraViewModelBase()
    {
      Dispose(false);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected T GetRequiredService<T>(ref T instance)
    {
      if (instance == null)
      {
        instance = Locator.GetInstance<T>();
      }

      return instance;
    }

    protected virtual ValidationResult Validate<T>(T t, [NotNull]IValidator<T> validator) where T : IValidatable
    {
      if (validator == null) throw new ArgumentNullException(nameof(validator));
      if (t == null) return null;
      var result = validator.Validate(t);
      UpdateValidationErrors(t, result);
      return result;
    }

    protected virtual async Task<CombinedValidationResult> ValidateAsync<T>(T t,
      [NotNull] IValidator<T> primaryValidator,
      [NotNull] IValidator<T> secondaryValidator,
      CancellationToken token = default) where T : IValidatable
    {
      if (primaryValidator == null)
        throw new ArgumentNullException(nameof(primaryValidator));
      if (secondaryValidator == null)
        throw new ArgumentNullException(nameof(secondaryValidator));
      if (t == null) return null;
      var primaryValidationResult = await primaryValidator.ValidateAsync(t, token).ConfigureAwait(false);
      var secondaryValidationResult = await secondaryValidator.ValidateAsync(t, token).ConfigureAwait(false);

      await Device.InvokeOnMainThreadAsync(() =>
          UpdateValidationErrors(t, primaryValidationResult, secondaryValidationResult));

      return new CombinedValidationResult(primaryValidationResult, secondaryValidationResult);
    }

    protected virtual async Task<ValidationResult> ValidateAsync<T>(T t, [NotNull]IValidator<T> validator, CancellationToken token = default) where T : IValidatable
    {
      if (t == null) return null;
      if (validator == null) throw new ArgumentNullException(nameof(validator));
      var validationResult = await validator.ValidateAsync(t, token).ConfigureAwait(false);

      await Device.InvokeOnMainThreadAsync(() => UpdateValidationErrors(t, validationResult));

      return validationResult;
    }

    private async Task<ValidationResult> ValidateAsync<T>([NotNull] IValidator<T> validator,
      [NotNull] Func<T> valueSelector,
      CancellationToken token) where T : IValidatable
    {
      if (validator == null)
        throw new ArgumentNullException(nameof(validator));
      if (valueSelector == null)
        throw new ArgumentNullException(nameof(valueSelector));
      var t = valueSelector();
      if (t == null) return null;
      return await validator.ValidateAsync(t, token).ConfigureAwait(false);
    }

    private void OnValidateCompleted<T>([NotNull] Func<T> valueSelector, ResultWrapper<ValidationResult> wrapper)
      where T : IValidatable
    {
      if (valueSelector == null)
        throw new ArgumentNullException(nameof(valueSelector));
      var t = valueSelector();
      if (wrapper == null || !wrapper.IsOk || wrapper.Result == null) return;
      UpdateValidationErrors(t, wrapper.Result);
    }

    protected Throttler<ValidationResult> CreateValidationThrottler<T>(IValidator<T> validator,
      Func<T> valueSelector) where T : IValidatable
    {
      return new Throttler<ValidationResult>(
        token => ValidateAsync(validator, valueSelector, token),
        wrapper => OnValidateCompleted(valueSelector, wrapper),
        TimeSpan.FromMilliseconds(250),
        UIThreadScheduler,
        TaskPoolScheduler.Default);
    }

    protected void UpdateValidationErrors<T>(T t, [NotNull] params ValidationResult[] validationResults)
      where T : IValidatable
    {
      if (validationResults == null) throw new ArgumentNullException(nameof(validationResults));
      if (validationResults.Length == 0)
        throw new ArgumentException($"Value cannot be an empty collection.", nameof(validationResults));

      if (t == null) return;

      t.ClearErrors();

      foreach (var validationResult in validationResults)
      {
        var errorsDict = validationResult.Errors.GroupBy(x => x.PropertyName)
                    .ToDictionary(x => x.Key, x => x.Select(y => y.ErrorMessage).Distinct().ToArray());

        foreach (var error in errorsDict)
        {
          t.AddErrors(error.Key, error.Value);
        }
      }
    }

    protected virtual void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
    }

    protected virtual void Start(object sender)
    {
    }

    protected virtual void Resume(object sender)
    {
    }

    protected virtual void Sleep(object sender)
    {
    }

    public virtual Task OnDisappearingAsync(CancellationToken arg)
    {
      return Task.FromResult(0);
    }

    /// <summary>
    /// Appearing command. Executed when the page appears
    /// </summary>
    public virtual async Task OnAppearingAsync(CancellationToken arg)
    {
      IsBusy = true;
      try
      {
        if (!_isInitialized)
        {
          _isInitialized = true;
          await InitializeOnceAsync(arg);
          await OnFirstAppearance();
        }
      }
      catch
      {
        _isInitialized = false;
        throw;
      }
      finally
      {
        IsBusy = false;
      }
    }

    /// <summary>
    /// Called the first time the view appears
    /// </summary>
    protected virtual Task OnFirstAppearance() => Task.CompletedTask;

    /// <summary>
    /// Initialize once async.
    /// </summary>
    protected virtual Task InitializeOnceAsync(CancellationToken arg)
    {
      return Task.FromResult(0);
    }

    /// <summary>
    /// Dispose the specified disposing.
    /// </summary>
    /// <param name="disposing">If set to <c>true</c> disposing.</param>
    protected virtual void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        {
          PropertyChanged -= ViewModelPropertyChanged;
          MessagingCenter.Unsubscribe<object>(this, "Sleep");
          MessagingCenter.Unsubscribe<object>(this, "Resume");
          MessagingCenter.Unsubscribe<object>(this, "Start");
        }

        disposed = true;
      }
    }
  }
}
