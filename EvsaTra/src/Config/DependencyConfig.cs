/*
 * Builds and owns the application's Autofac container and exposes it through the
 * CommonServiceLocator interface. A platform subclass is created once by Initialize, which
 * immediately builds the container: the shared logging, core, service, navigation, view-model,
 * validator and miscellaneous registrations run first, then the subclass adds its platform
 * registrations, and finally the subclass gets a startup hook with the built container. Logging is
 * a Serilog pipeline feeding trace, debug, a daily rolling file and a Seq sink, bridged to
 * Microsoft.Extensions.Logging. Disposing flushes the static Serilog logger, then disposes the
 * container, which runs the OnRelease disposal handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using Autofac;
using Autofac.Core;
using CommonServiceLocator;
using Microsoft.Extensions.Logging;
using Plugin.BluetoothLE;
using EvsaTra.Api;
using EvsaTra.Common;
using EvsaTra.Core;
using EvsaTra.Models;
using EvsaTra.Sensors;
using EvsaTra.Services;
using EvsaTra.Tracking;
using EvsaTra.ViewModels;
using EvsaTra.ViewModels.WebViews;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Serilog.Extensions.Logging;
using ZiP.App.Xamarin.Navigation;
using ZiP.App.Xamarin.Services;
using ZiP.App.Xamarin.Services.Interfaces;
using TalvoZo.Logging.Serilog;
using Xamarin.Forms;
using AutoMapper;
using EvsaTra.Validators;

namespace EvsaTra.Config
{
    public abstract class DependencyConfig : IDisposable, IServiceLocator
    {
        /// <summary>
        /// Static and read only when the Serilog logger is first resolved, so a subclass must set
        /// it before anything resolves logging; it picks the verbose or quiet levels and the Seq
        /// key.
        /// </summary>
        protected static bool IsDebug;

        /// <summary>
        /// Receives the freshly built container as an argument because the Container property is
        /// still null at that moment.
        /// </summary>
        protected abstract void ResolvePlatformSpecificStartup(IContainer c);
        /// <summary>
        /// Runs after every shared registration, so a platform registration of an already
        /// registered service becomes Autofac's default for it (last registration wins).
        /// </summary>
        protected abstract void RegisterPlatformSpecifics(ContainerBuilder cb);

        /// <summary>
        /// Initialize builds the container right after the parameterless constructor returns, so
        /// the subclass constructor must set this; a null path makes Path.Combine throw when the
        /// logger is resolved.
        /// </summary>
        public string LogBasePath { get; set; }
        /// <summary>
        /// Set once by Initialize; later Initialize calls keep the first instance, whatever type
        /// they name.
        /// </summary>
        public static DependencyConfig Instance { get; private set; }
        public IContainer Container { get; private set; }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Resolve throws if the type is not registered, and the locator methods pass that on
        /// instead of returning null.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return Container.Resolve(serviceType);
        }

        public object GetInstance(Type serviceType)
        {
            return Container.Resolve(serviceType);
        }

        public object GetInstance(Type serviceType, string key)
        {
            return Container.ResolveKeyed(key, serviceType);
        }

        /// <summary>
        /// Builds IEnumerable&lt;serviceType&gt; at runtime so Autofac's implicit collection
        /// support returns every registration of the type, or an empty sequence if there is none.
        /// </summary>
        public IEnumerable<object> GetAllInstances(Type serviceType)
        {
            var enumerableType = typeof(IEnumerable<>).MakeGenericType(serviceType);
            return ((System.Collections.IEnumerable)Container.Resolve(enumerableType)).Cast<object>();
        }

        public TService GetInstance<TService>()
        {
            return Container.Resolve<TService>();
        }

        public TService GetInstance<TService>(string key)
        {
            return Container.ResolveKeyed<TService>(key);
        }

        public IEnumerable<TService> GetAllInstances<TService>()
        {
            return Container.Resolve<IEnumerable<TService>>();
        }

        public static void Initialize<TDependencyConfig>() 
            where TDependencyConfig : DependencyConfig, new()
        {
            if (Instance == null)
            {
                // Instance is assigned before the container is built, so code run during
                // BuildContainer can reach Instance but not yet its Container.
                Instance = new TDependencyConfig();
                Instance.Container = Instance.BuildContainer();
            }
        }

        private IContainer BuildContainer()
        {
            // Raw activity files are stored under the same base path as the log files.
            AppSettings.ActivityRawBasePath = LogBasePath;

            var builder = new ContainerBuilder();
            RegisterLogging(builder);
            RegisterCore(builder);
            RegisterServices(builder);
            RegisterNavigation(builder);
            RegisterViewModels(builder);
            RegisterValidators(builder);
            RegisterMisc(builder);

            RegisterPlatformSpecifics(builder);

            var container = builder.Build();

            ResolvePlatformSpecificStartup(container);

            return container;
        }

        protected virtual void ConfigureLogging(LoggerConfiguration loggerConfiguration)
        {
        }

        private void RegisterLogging(ContainerBuilder cb)
        {
            // No lifetime is set here, so each resolution of the Serilog Logger builds a new
            // pipeline and reassigns Log.Logger; the singleton ILoggerFactory below resolves it
            // once.
            cb.Register(c =>
            {
                // Debug builds log everything; release builds keep only Error and Fatal in the
                // file and, through the global minimum at 140, in every sink.
                var minimumLogLevel = IsDebug ? LogEventLevel.Verbose : LogEventLevel.Error;

                // Serilog's fluent methods return the same configuration object, so later calls
                // and ConfigureLogging all change this one pipeline.
                var loggerConfiguration = new LoggerConfiguration()
                        .Enrich.FromLogContext()
                        .Enrich.With<UserIdEnricher>()
                        .WriteTo.Trace(LogEventLevel.Verbose, "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level}] {Message}{NewLine}{Exception}")
                        .WriteTo.Debug(LogEventLevel.Verbose, "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}")
                        .WriteTo.File(System.IO.Path.Combine(LogBasePath, "Log.txt"), minimumLogLevel,
                              "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                              fileSizeLimitBytes: 1024 * 1024 * 1024,
                              rollingInterval: RollingInterval.Day,
                              rollOnFileSizeLimit: false,
                              retainedFileCountLimit: 31);

                // The global minimum caps all sinks: in release the Trace and Debug sinks declared
                // at Verbose still see only Error and above.
                loggerConfiguration = loggerConfiguration.MinimumLevel.Is(minimumLogLevel);

                // Runs after the minimum level is set and before the Seq sink is added, so an
                // override can add sinks or enrichers but sees a pipeline without Seq.
                ConfigureLogging(loggerConfiguration);

                // Serilog reports its own failures, such as a sink that cannot write, on standard
                // error.
                Serilog.Debugging.SelfLog.Enable(Console.Error);

                var seqApiKey = IsDebug ? "SEQ_API_KEY_DEBUG" : "SEQ_API_KEY_RELEASE"; 
                // With the release global minimum of Error, this Warning restriction still lets
                // only Error and Fatal reach Seq.
                var seqLogLevel = IsDebug ? LogEventLevel.Verbose : LogEventLevel.Warning;                
                // Events are batched and sent every 300 seconds, or every 10 seconds while a
                // debugger is attached so they show up quickly.
                var flushPeriod = TimeSpan.FromSeconds(300);
                if (System.Diagnostics.Debugger.IsAttached)
                    flushPeriod = TimeSpan.FromSeconds(10);
                    
                // With no buffer file the Seq sink batches in memory, holding at most 100000
                // queued events.
                loggerConfiguration = loggerConfiguration.WriteTo
                        .Seq("https://logs.example/",
                            controlLevelSwitch: null,
                            restrictedToMinimumLevel: seqLogLevel,
                            bufferBaseFilename: null,
                            queueSizeLimit: 100000,
                            period: flushPeriod,
                            apiKey: seqApiKey);

                var logger = loggerConfiguration.CreateLogger();
                // The static Log class then writes to the same pipeline, and Teardown flushes it
                // through Log.CloseAndFlush.
                Log.Logger = logger;
                return logger;
            }).OnRelease(x => x.Dispose());

            // Register Microsoft.Extensions.Logging.ILoggerFactory for Autofac
            cb.Register(c => new TalvoZo.Logging.Serilog.SerilogLoggerFactory(new SerilogLoggerProvider(c.Resolve<Serilog.Core.Logger>(), false))).AsImplementedInterfaces().As<ILoggerFactory>().SingleInstance().OnRelease(x => x.Dispose());

            // Every consumer of the non-generic ILogger shares one logger under the category
            // AppLogger.
            cb.Register(c => c.Resolve<ILoggerFactory>().CreateLogger("AppLogger")).As<Microsoft.Extensions.Logging.ILogger>().SingleInstance();
            // The open generic registration gives one Logger<T> per closed type T, all made by the
            // same factory.
            cb.RegisterGeneric(typeof(Logger<>)).As(typeof(ILogger<>)).As(typeof(Logger<>)).SingleInstance();
            cb.Register(c => new FFImageLoadingLogger(c.Resolve<ILoggerFactory>())).AsSelf().SingleInstance();
        }

        private void RegisterCore(ContainerBuilder cb)
        {
            cb.RegisterType<EvsaTraUrlProvider>().As<IApiUrlProvider>();
            cb.Register(c => MessagingCenter.Instance).As<IMessagingCenter>().SingleInstance();
            // Each resolution creates a new scheduler bound to the context captured in AppHelper.
            cb.Register(c => new System.Reactive.Concurrency.SynchronizationContextScheduler(AppHelper.SynchronizationContext)).AsSelf();
        }

        private void RegisterMisc(ContainerBuilder cb)
        {
            // The sport configuration is loaded on first resolution, not at registration, and then
            // shared.
            cb.Register(c =>  SportConfig.LoadSportConfig()).AsSelf().SingleInstance();
            // Unlike the lambda registrations, this cache is created while the container is being
            // configured.
            cb.RegisterInstance<ITileCache>(new FileTileCache());
            cb.RegisterType<OfflineCache>().As<IOfflineCache>().SingleInstance();
        }

        private void RegisterValidators(ContainerBuilder cb)
        {
            cb.RegisterType<UserLoginValidator>();
            cb.RegisterType<UserRegisterValidator>();
            cb.RegisterType<UserRegisterDetailsValidator>();
            cb.RegisterType<UserProfileValidator>();
            cb.RegisterType<FeedbackValidator>();
        }

        private void RegisterNavigation(ContainerBuilder cb)
        {
            // Shell.Current is read on first resolution and kept for the container's lifetime, so
            // the shell must exist before IShellService is first resolved.
            cb.Register(c => new ShellService(Shell.Current)).As<IShellService>().SingleInstance();
        }

        private void RegisterViewModels(ContainerBuilder cb)
        {
            // Singleton view models keep their state across navigations, and their OnRelease
            // disposal runs when the container is disposed.
            cb.RegisterType<AppShellViewModel>().AsSelf().SingleInstance().OnRelease(x => x.Dispose());
            cb.RegisterType<ViewModels.Startup.LoginViewModel>().AsSelf().OnRelease(x => x.Dispose());
            cb.RegisterType<DashboardWebViewModel>().AsSelf();
            cb.RegisterType<TrainingWebViewModel>().AsSelf();
            cb.RegisterType<ActivitiesWebViewModel>().AsSelf();

            cb.RegisterType<ViewModels.Newsfeed.NewsfeedViewModel>().AsSelf().SingleInstance().OnRelease(x => x.Dispose());
            cb.RegisterType<ViewModels.Cockpit.CockpitViewModel>().AsSelf().SingleInstance().OnRelease(x => x.Dispose());
            cb.RegisterType<ViewModels.Recordings.RecordingsViewModel>().AsSelf().SingleInstance().OnRelease(x => x.Dispose());
            cb.RegisterType<ViewModels.Cockpit.EquipmentSportTypeSelectionViewModel>().AsSelf().SingleInstance().OnRelease(x => x.Dispose());
            cb.RegisterType<SensorsViewModel>().SingleInstance().OnRelease(x => x.Dispose());
            cb.RegisterType<SensorDataViewModel>().AsSelf().SingleInstance().OnRelease(x => x.Dispose());
            // Registrations without SingleInstance give a new view model on every resolution.
            cb.RegisterType<ViewModels.Cockpit.ActivityFinishedViewModel>();

            cb.RegisterType<ViewModels.User.UserProfileViewModel>().SingleInstance();
            cb.RegisterType<ViewModels.Startup.RegisterViewModel>().SingleInstance();
            cb.RegisterType<ViewModels.Equipment.EquipmentListViewModel>();
            cb.RegisterType<ViewModels.Settings.SettingsViewModel>();
            cb.RegisterType<ViewModels.Settings.FeedbackViewModel>();
            cb.RegisterType<ViewModels.Recordings.RecordingsDetailViewModel>();
            cb.RegisterType<ViewModels.Routes.RoutesViewModel>();
            cb.RegisterType<ViewModels.Routes.RouteImportViewModel>();
            cb.RegisterType<ViewModels.Cockpit.FieldTestSelectionViewModel>().SingleInstance().OnRelease(x => x.Dispose());
            cb.RegisterType<ViewModels.FieldTesting.FieldTestingViewModel>().SingleInstance();
            // For per-resolution view models, OnRelease disposes each instance when the lifetime
            // scope that resolved it ends.
            cb.RegisterType<ViewModels.FieldTesting.FieldTestCreateViewModel>().OnRelease(x => x.Dispose());
            cb.RegisterType<ViewModels.FieldTesting.ComponentTestAddViewModel>().OnRelease(x => x.Dispose());
        }

        private void RegisterServices(ContainerBuilder cb)
        {
            cb.RegisterType<CrossFilePickerService>().As<IFilePickerService>().SingleInstance();
            cb.RegisterType<SecureLoginTokenStore>().As<ILoginTokenStore>().SingleInstance();
            cb.RegisterType<AppStateService>().As<IAppStateService>().SingleInstance();
            cb.Register(c => Plugin.BluetoothLE.CrossBleAdapter.Current).As<IAdapter>().SingleInstance();
            cb.RegisterType<NetworkStatusService>().As<INetworkStatusService>().SingleInstance().OnRelease(x => x.Dispose());
            cb.RegisterType<BluetoothStatusService>().As<IBluetoothStatusService>().SingleInstance();
            cb.RegisterType<MediaService>().As<IMediaService>().SingleInstance();

            // The lambda passes the adapter registered above, so BleSensorService always uses
            // CrossBleAdapter.Current.
            cb.Register<IBleSensorService>(c => new BleSensorService(c.Resolve<IAdapter>())).SingleInstance();
            cb.RegisterType<EvsaTraSensorService>().As<IEvsaTraSensorService>().SingleInstance();
            cb.RegisterType<EvsaTraTrackingService>().As<IEvsaTraTrackingService>().SingleInstance();

            // Consumers of IAuthService get the interceptor, which wraps one AuthService and also
            // receives the messaging center.
            cb.Register(c => new AuthServiceInterceptor(new AuthService(c.Resolve<ILoginTokenStore>(), c.Resolve<INetworkStatusService>(), c.Resolve<IAuthPrompter>(), c.Resolve<ILogger<AuthService>>(), AppConstants.EvsaTraBaseUri, AppConstants.ClientId, c.Resolve<Func<System.Net.Http.HttpMessageHandler>>()), c.Resolve<IMessagingCenter>())).As<IAuthService>().SingleInstance();
            cb.RegisterType<FormsAuthPrompter>().As<IAuthPrompter>().SingleInstance();
            // Platform, manufacturer and model are read from Xamarin.Essentials once, when the
            // singleton client is first resolved.
            cb.Register(c => new EvsaTraClient(c.Resolve<INetworkStatusService>(), AppConstants.EvsaTraBaseUri, AppConstants.ClientId, Xamarin.Essentials.DeviceInfo.Platform.ToString(), Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model, c.Resolve<ILoggerFactory>().CreateLogger<EvsaTraClient>(), c.Resolve<BaseCookieHandler>(), c.Resolve<IAuthService>(), c.Resolve<Func<System.Net.Http.HttpMessageHandler>>())).As<IEvsaTraClient>().SingleInstance().OnRelease(x => x.Dispose());

            cb.RegisterType<EquipmentService>().SingleInstance();
            cb.Register(c => UserDialogs.Instance).As<IUserDialogs>().SingleInstance();
            cb.RegisterType<ActivityService>().SingleInstance();
            cb.RegisterType<FileService>().As<Interfaces.IFileService>().SingleInstance();
            cb.RegisterType<Helper.ServiceProvider>().SingleInstance();
            cb.RegisterType<ActivityMediaService>().SingleInstance();
            cb.RegisterType<RouteService>().SingleInstance();
            cb.RegisterType<FieldTestService>().SingleInstance();

            cb.Register(c => AutoMapperConfig.Configure()).SingleInstance();
            // The MapperConfiguration is a singleton, but each resolution of Mapper or IMapper
            // creates a new Mapper over it.
            cb.Register(c => new Mapper(c.Resolve<MapperConfiguration>())).As<Mapper>().As<IMapper>();

            cb.RegisterType<ViewModels.FieldTesting.SnackbarService>().As<ViewModels.FieldTesting.ISnackbarService>().SingleInstance();
        }

        public void Teardown()
        {
            // Flushes buffered events, including the Seq batch, before the container disposes the
            // logger instances.
            Log.CloseAndFlush();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Flushing first lets queued log events go out before the container's OnRelease
                // handlers dispose the logger and the logger factory.
                Teardown();
                Container.Dispose();
            }
        }
    }
}
