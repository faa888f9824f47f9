/*
 * Fills in the platform hooks of DependencyConfig for design-time use. It does no startup work and
 * registers one logging handler. It also registers a plain HttpClientHandler as the message
 * handler and a cookie handler that discards every cookie.
 */
using System.Net.Http;
using Acr.UserDialogs;
using Autofac;
using Microcharts;
using EvsaTra.Api;
using EvsaTra.Common;
using EvsaTra.Config;
using EvsaTra.Sensors;
using ZiP.App.Mvvm;
using ZiP.Logging.Handler;

namespace EvsaTra.Services
{
    public class DesignTimeDependencyConfig : DependencyConfig
    {
        protected override void ResolvePlatformSpecificStartup(IContainer c)
        {
        }

        protected override void RegisterPlatformSpecifics(ContainerBuilder cb)
        {
            // AutoActivate creates the single logging handler as soon as the container is built,
            // and OnRelease disposes it when the container releases it.
            cb.RegisterType<LoggingHandler>().AsSelf().AsImplementedInterfaces().AutoActivate().SingleInstance().OnRelease(x => x.Dispose());
            cb.Register(c => new HttpClientHandler()).As<HttpMessageHandler>().SingleInstance();

            cb.RegisterType<DesignTimeCookieHandler>().As<BaseCookieHandler>().SingleInstance();
        }

        /// <summary>
        /// PutIntoStore is empty, so cookies passed here are never kept.
        /// </summary>
        public class DesignTimeCookieHandler : BaseCookieHandler
        {
            /// <inheritdoc />
            public override void PutIntoStore(string[] cookies)
            {
            }
        }
    }
}
