/*
 * Handles password-grant login against a token endpoint, stores the resulting tokens through the
 * login token store, and supplies access tokens to outgoing requests. LoginAsync posts credentials
 * via PostLoginToken, turns the reply into a TokenInfo with CreateTokenInfoFromResult and saves
 * it. The lazily built AuthenticatedHttpClientHandler calls back into GetAccessTokenAsync for each
 * authenticated request. That method renews an expired token with the stored refresh token, one
 * caller at a time under a semaphore. Role checks read the store's last token synchronously.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using EvsaTra.Api.Exceptions;
using EvsaTra.Api.Models;
using EvsaTra.Api.Models.User;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using Refit;

namespace EvsaTra.Api
{
    public class AuthService : IAuthService, IDisposable
    {
        private readonly IEvsatraTokenEndpoint api;
        private readonly IAuthPrompter authPrompter;
        private readonly string clientId;
        private readonly HttpClient httpClient;
        private readonly ILogger logger;
        private readonly ILoginTokenStore loginTokenStore;
        private readonly INetworkStatusService networkStatus;
        /// <summary>
        /// Allows one holder at a time, so concurrent requests that find an expired token do not
        /// each renew it. The first caller renews and saves, and the rest then read the saved token
        /// from the store.
        /// </summary>
        private readonly SemaphoreSlim renewSemaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Created on first access of the AuthenticatedHttpClientHandler property and reused
        /// afterwards.
        /// </summary>
        private AuthenticatedHttpClientHandler authHandler;

        [Preserve]
        public AuthService(ILoginTokenStore loginTokenStore, INetworkStatusService networkStatus,
            IAuthPrompter authPrompter, ILogger<AuthService> logger, Uri baseUri, string clientId, Func<HttpMessageHandler> messageHandler)
        {
            this.loginTokenStore = loginTokenStore;
            this.networkStatus = networkStatus;
            this.authPrompter = authPrompter;
            this.clientId = clientId;
            this.logger = logger;

            // The factory is called once. Only a plain HttpClientHandler gets the decompression,
            // redirect and cookie settings; other handler types are used as returned.
            var innerHandler = messageHandler();
            if (innerHandler is HttpClientHandler httpHandler)
            {
                httpHandler.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
                httpHandler.AllowAutoRedirect = true;
                httpHandler.UseCookies = true;
            }

            httpClient = new HttpClient(innerHandler) { BaseAddress = baseUri, Timeout = TimeSpan.FromSeconds(30) };
            // The UI culture is read once here, so a later culture change does not alter this
            // header.
            httpClient.DefaultRequestHeaders.Add("Accept-Language", CultureInfo.CurrentUICulture.IetfLanguageTag);
            httpClient.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");

            // Token replies are deserialized with camelCase property names.
            api = RestService.For<IEvsatraTokenEndpoint>(httpClient, new RefitSettings { ContentSerializer = new NewtonsoftJsonContentSerializer(new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() }) });
        }

        public virtual async Task<bool> IsLoggedIn()
        {
            var currentToken = await loginTokenStore.GetAsyncOrNull();

            // No stored token gives false rather than an exception.
            return currentToken?.IsValidLogin() ?? false;
        }

        public virtual AuthenticatedHttpClientHandler AuthenticatedHttpClientHandler
        {
            // The handler pulls tokens through GetAccessTokenAsync. When no token is available, or
            // the server answers 401, it asks the user to log in through the prompter.
            get => authHandler ??= new AuthenticatedHttpClientHandler(GetAccessTokenAsync, authPrompter.PromptLoginAsync);
        }

        public virtual IEnumerable<string> GetRoles()
        {
            // Reads the cached last token without awaiting the store; with no token the result is
            // an empty sequence.
            return loginTokenStore.LastToken?.Roles ?? new string[0];
        }

        /// <summary>
        /// check if the user is in ANY of the given roles
        /// </summary>
        public virtual bool IsInAnyRole(params string[] roles)
        {
            // Matching ignores case, and a missing token, missing roles or an empty roles argument
            // all give false. For example, stored roles ["admin"] with IsInAnyRole("Admin",
            // "Tester") gives true.
            return loginTokenStore.LastToken?.Roles?.Any(x => roles.Any(r => string.Equals(r, x, StringComparison.OrdinalIgnoreCase))) ?? false;
        }

        /// <summary>
        /// checks if the user is in a certain role
        /// </summary>
        public virtual bool IsInRole(string role)
        {
            return loginTokenStore.LastToken?.Roles?.Any(x => string.Equals(x, role, StringComparison.OrdinalIgnoreCase)) ?? false;
        }

        public virtual async Task<bool> LoginAsync(string usernameOrEmail, string password, CancellationToken ct = default)
        {
            // Null arguments throw before the try block, so they reach the caller instead of
            // becoming a false result.
            if (usernameOrEmail == null)
            {
                throw new ArgumentNullException(nameof(usernameOrEmail));
            }

            if (password == null)
            {
                throw new ArgumentNullException(nameof(password));
            }

            try
            {
                // Only the user name is trimmed; the password is sent exactly as given.
                var loginResult = await PostLoginToken(usernameOrEmail.Trim(), password, ct).ConfigureAwait(false);

                // A reply without an access token counts as a failed login, and nothing is saved.
                if (loginResult != null && !string.IsNullOrEmpty(loginResult.AccessToken))
                {
                    var tokenInfo = CreateTokenInfoFromResult(loginResult);
                    await loginTokenStore.SaveAsync(tokenInfo).ConfigureAwait(false);

                    logger.LogInformation($"User: {loginResult?.UserName} with Roles: [{loginResult?.Roles}] logged in. Valid until {tokenInfo.ExpirationDate}");
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Failures while converting or saving the token are logged and reported as false.
                logger.LogError(ex, "Unkown error in LoginAsync");
            }

            return false;
        }

        public virtual async Task LogoutAsync()
        {
            // Deleting the stored token is all logout does; the cached handler is left as it is.
            await loginTokenStore.DeleteAsync().ConfigureAwait(false);
        }

        public void Dispose()
        {
            renewSemaphoreSlim?.Dispose();
            AuthenticatedHttpClientHandler?.Dispose();
            httpClient?.Dispose();
        }

        private async Task<LoginResult> PostLoginToken(string userNameOrEmail, string password, CancellationToken token = default)
        {
            LoginResult response = null;

            try
            {
                // Form fields for the password grant. Failures in the call are logged and surface
                // as a null result, which LoginAsync treats as a failed login.
                var formValues = new Dictionary<string, object>
                {
                    { "grant_type", "password" },
                    { "client_id", clientId },
                    { "username", userNameOrEmail },
                    { "password", password }
                };

                response = await api.PostTokenAsync(formValues, token).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Error Posting Login Token");
            }

            return response;
        }

        private async Task<string> GetAccessTokenAsync()
        {
            await renewSemaphoreSlim.WaitAsync();
            try
            {
                var tokenInfo = await loginTokenStore.GetAsyncOrNull();
                // A missing token skips renewal and returns null, which makes the handler prompt
                // for login. A token that has not expired is returned unchanged.
                if (tokenInfo?.IsTokenExpired() == true)
                {
                    if (networkStatus.IsInternetConnectionAvailable)
                    {
                        try
                        {
                            // If renewal yields null, the expired token is kept and its access
                            // token is still returned.
                            var loginToken = await RenewToken(tokenInfo.RefreshToken);

                            if (loginToken != null)
                            {
                                tokenInfo = CreateTokenInfoFromResult(loginToken);
                                await loginTokenStore.SaveAsync(tokenInfo);
                            }
                        }
                        catch (Exception ex)
                        {
                            // RenewToken logs and swallows its own errors, so this catch sees
                            // failures from building or saving the new token.
                            throw new FailedTokenRenewException("Failed to renew Token, Error renewing token", ex);
                        }
                    }
                    else
                    {
                        // Renewal is not attempted offline; the caller gets an exception instead
                        // of an expired token.
                        throw new FailedTokenRenewException("Failed to renew Token, because internet connection is not available ");
                    }
                }

                return tokenInfo?.AccessToken;
            }
            catch (Exception ex)
            {
                // Exceptions thrown above, including the FailedTokenRenewException ones, land here
                // too and are logged and wrapped once more.
                logger.LogError(ex, "Failed to renew token");
                throw new FailedTokenRenewException("Failed to renew Token", ex);
            }
            finally
            {
                // Released in finally so that a failed renewal does not block every later request.
                renewSemaphoreSlim.Release();
            }
        }

        private static TokenInfo CreateTokenInfoFromResult(LoginResult response)
        {
            var tokenInfo = new TokenInfo
            {
                RefreshToken = response.RefreshToken,
                AccessToken = response.AccessToken,
                ExpirationDate = DateTime.Now.AddSeconds(response.ExpiresIn)
            };

            if(!string.IsNullOrEmpty(response.Roles))
            {
                // Roles arrive as one comma-separated string, so "Admin,,FieldTester" becomes
                // ["Admin", "FieldTester"]. An empty string leaves Roles unset.
                tokenInfo.Roles = response.Roles.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }

            return tokenInfo;
        }

        private async Task<LoginResult> RenewToken(string refreshToken, CancellationToken cancellationToken = default)
        {
            try
            {
                var formValues = new Dictionary<string, object>
                {
                    { "grant_type", "refresh_token" },
                    { "refresh_token", refreshToken },
                    { "client_id", clientId }
                };

                // A null reply is turned into an exception, which the catch below logs. Callers
                // therefore get null both for a null reply and for a failed request.
                return await api.PostTokenAsync(formValues, cancellationToken).ConfigureAwait(false) ??
                       throw new Exception("RenewToken response is null!");
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "Login error");
            }

            return null;
        }
    }
}
