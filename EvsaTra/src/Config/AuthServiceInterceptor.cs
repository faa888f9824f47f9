/*
 * Wraps another IAuthService and passes every member through to it unchanged. The one addition is
 * in logout, which first broadcasts a message through the injected messaging center. Subscribers
 * to LogoutMessageDefinition therefore learn of a logout before the wrapped service performs it.
 * Both collaborators are supplied once, through the constructor.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Api;
using EvsaTra.Common.Messaging;
using Xamarin.Forms;

namespace EvsaTra.Config
{
    public class AuthServiceInterceptor : IAuthService
    {
        private IAuthService authServiceImplementation;
        private readonly IMessagingCenter messagingCenter;

        /// <summary>
        /// Static key that subscribers match on to hear of logouts; each send pairs it with a
        /// fresh, empty object as payload.
        /// </summary>
        public static MessageDefinition<AuthServiceInterceptor, object> LogoutMessageDefinition = new MessageDefinition<AuthServiceInterceptor, object>();

        public AuthServiceInterceptor(IAuthService authServiceImplementation, IMessagingCenter messagingCenter)
        {
            this.authServiceImplementation = authServiceImplementation;
            this.messagingCenter = messagingCenter;
        }

        public Task<bool> IsLoggedIn()
        {
            return this.authServiceImplementation.IsLoggedIn();
        }

        public Task LogoutAsync()
        {
            // Subscribers are notified before the wrapped logout starts, and the returned task
            // tracks only the wrapped call, not the message send.
            this.messagingCenter.Send(this, AuthServiceInterceptor.LogoutMessageDefinition, new object());
            return this.authServiceImplementation.LogoutAsync();
        }

        public Task<bool> LoginAsync(string usernameOrEmail, string password, CancellationToken ct = default)
        {
            return this.authServiceImplementation.LoginAsync(usernameOrEmail, password, ct);
        }

        public AuthenticatedHttpClientHandler AuthenticatedHttpClientHandler
        {
            get
            {
                return this.authServiceImplementation.AuthenticatedHttpClientHandler;
            }
        }

        public IEnumerable<string> GetRoles()
        {
            return this.authServiceImplementation.GetRoles();
        }

        public bool IsInRole(string role)
        {
            return this.authServiceImplementation.IsInRole(role);
        }

        public bool IsInAnyRole(params string[] roles)
        {
            // The params array is forwarded as the same array, so the wrapped service sees exactly
            // the roles the caller passed.
            return this.authServiceImplementation.IsInAnyRole(roles);
        }
    }
}
