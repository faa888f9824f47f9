/*
 * Adds a bearer token to every outgoing request except those to the token and registration paths.
 * Tokens come from a supplied function. When none is available, or the server answers 401, a
 * supplied login function is called and the request is tried again at most once; otherwise a
 * locally built 401 is returned.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Core.Annotations;

namespace EvsaTra.Api
{
    public class AuthenticatedHttpClientHandler : DelegatingHandler
    {
        private readonly Func<Task<string>> tryGetAccessToken;
        /// <summary>
        /// Compared against the whole absolute path with case ignored: "/TOKEN" skips auth, but
        /// "/token/" or "/api/token" does not.
        /// </summary>
        private readonly string[] pathsToIgnore = new[] { "/token", "/api/account/register" };
        private readonly Func<Task<bool>> loginFunc;

        public AuthenticatedHttpClientHandler(Func<Task<string>> getAccessToken, [NotNull] Func<Task<bool>> loginFunc)
        {
            this.loginFunc = loginFunc ?? throw new ArgumentNullException(nameof(loginFunc));
            this.tryGetAccessToken = getAccessToken ?? throw new ArgumentNullException(nameof(getAccessToken));
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            bool requiresAuth = RequiresAuth(request.RequestUri.AbsolutePath);

            if (requiresAuth)
            {
                var accessToken = await tryGetAccessToken().ConfigureAwait(false);
                if (string.IsNullOrEmpty(accessToken))
                {
                    // A declined or failed login returns 401 without sending the request.
                    if (await loginFunc().ConfigureAwait(false))
                    {
                        accessToken = await tryGetAccessToken().ConfigureAwait(false);
                    }
                    else
                    {
                        return new HttpResponseMessage(HttpStatusCode.Unauthorized);
                    }
                }

                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

                var response = await base.SendAsync(request, cancellationToken);
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    response.Dispose();
                    // The request property marks the one retry. On a second 401 the flag is
                    // already set, so no login prompt is shown and a 401 comes back.
                    if (!request.Properties.ContainsKey("zip_Has_Retried") && await loginFunc().ConfigureAwait(false))
                    {
                        request.Properties.Add("zip_Has_Retried", true);
                        // The recursive call asks the token function again, so it picks up a token
                        // saved by the login.
                        return await SendAsync(request, cancellationToken).ConfigureAwait(false);
                    }

                    return new HttpResponseMessage(HttpStatusCode.Unauthorized);
                }

                return response;
            }

            return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }

        private bool RequiresAuth(string path)
        {
            foreach (var ignore in pathsToIgnore)
            {
                if (path.Equals(ignore, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
