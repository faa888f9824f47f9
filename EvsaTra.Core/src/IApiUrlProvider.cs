/*
 * Exposes one read-only base Uri for callers that reach the API.
 */
using System;

namespace EvsaTra.Core
{
    public interface IApiUrlProvider
    {
        Uri BaseUrl { get; }
    }
}
