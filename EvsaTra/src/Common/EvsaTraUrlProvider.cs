/*
 * Supplies the API base address, fixed at construction from AppConstants.
 */
using EvsaTra.Core;
using EvsaTra.Config;
using System;

namespace EvsaTra.Common
{
    public class EvsaTraUrlProvider : IApiUrlProvider
    {
        [EvsaTra.Core.Annotations.Preserve]
        public EvsaTraUrlProvider()
        {
             BaseUrl = AppConstants.EvsaTraBaseUri;
        }

        public Uri BaseUrl { get; }
    }
}
