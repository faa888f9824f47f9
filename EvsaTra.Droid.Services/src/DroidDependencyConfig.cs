/*
 * Adds the Android services to the shared container setup. The base class calls
 * RegisterPlatformSpecifics while the container is built and ResolvePlatformSpecificStartup
 * afterwards, which does nothing here. Most services are registered as single instances.
 */
using System.Net.Http;
using Autofac;
using EvsaTra.Api;
using FFImageLoading;
using EvsaTra.Common;
using EvsaTra.Config;
using EvsaTra.Core;
using EvsaTra.Devices;
using EvsaTra.Sensors;
using EvsaTra.Services;
using EvsaTra.Services.Interfaces;
using Xamarin.Essentials;
using ZiP.Logging.Handler;

namespace EvsaTra.Droid.Services
{
    /// <summary>
    /// The phone head's part of the container: the platform services that the app resolves.
    /// </summary>
    public class DroidDependencyConfig : DependencyConfig
    {
        public DroidDependencyConfig()
        {
            // Logs go under the app's private data directory.
            LogBasePath = FileSystem.AppDataDirectory;
        }

        protected override void ResolvePlatformSpecificStartup(IContainer c)
        {
        }

        protected override void RegisterPlatformSpecifics(ContainerBuilder cb)
        {
            // AutoActivate creates the logging handler as soon as the container is built, and the
            // handler is disposed when the container releases it.
            cb.RegisterType<LoggingHandler>().AsSelf().AsImplementedInterfaces().AutoActivate().SingleInstance().OnRelease(x => x.Dispose());
            // This registration has no SingleInstance, so each resolve creates a new handler.
            cb.Register(c => new HttpClientHandler()).As<HttpMessageHandler>();
            cb.RegisterType<BaseCookieHandler>().AsSelf().SingleInstance();
            cb.Register(c =>
            {
                // The shared image service gets its logger the first time it is resolved; later
                // resolves reuse the same instance.
                ImageService.Instance.Config.Logger = c.Resolve<FFImageLoadingLogger>();
                return ImageService.Instance;
            }).As<IImageService>().SingleInstance();

            // Pictures are scaled down to at most 1080 pixels high and saved as JPEG at quality
            // 80.
            cb.Register(c => new DroidDataTransformerService(1080, 80)).As<IDataTransformerService>().SingleInstance();
            cb.RegisterType<KeyboardHelper>().As<IKeyboardHelper>().SingleInstance();
            cb.RegisterType<GpsStatusService>().As<IGpsStatusService>().SingleInstance();
            cb.RegisterType<BatteryService>().As<IBatteryService>().SingleInstance();
            // One instance serves both the camera and the gallery interfaces.
            cb.RegisterType<PictureFolderService>().As<ICameraService>().As<IGalleryService>().SingleInstance();
            cb.RegisterType<NativeSensorService>().As<INativeSensorService>().SingleInstance();
            cb.RegisterType<GpxPositionService>().As<IPositionService>().SingleInstance();
            cb.RegisterType<TrackingServiceManager>().As<ITrackingServiceWrapper>().SingleInstance();
        }
    }
}
