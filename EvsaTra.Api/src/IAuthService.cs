/*
 * Sign-in contracts: IAuthService checks and changes the login state and answers role queries,
 * ILoginTokenStore saves, reads and deletes the TokenInfo, and IAuthPrompter asks the user to log
 * in.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Api.Models.User;

namespace EvsaTra.Api
{
    public interface IAuthService
    {
        Task<bool> IsLoggedIn();
        Task LogoutAsync();
        Task<bool> LoginAsync(string usernameOrEmail, string password, CancellationToken ct = default);
        AuthenticatedHttpClientHandler AuthenticatedHttpClientHandler { get; }
        IEnumerable<string> GetRoles();
        bool IsInRole(string role);
        /// <summary>
        /// Takes params, so it accepts a list of role names written inline or an array.
        /// </summary>
        bool IsInAnyRole(params string[] roles);
    }

    public interface ILoginTokenStore
    {
        TokenInfo LastToken { get; }
        Task<TokenInfo> GetAsyncOrNull();
        Task SaveAsync(TokenInfo tokenInfo);
        Task DeleteAsync();
    }

    public interface IAuthPrompter
    {
        Task<bool> PromptLoginAsync();
    }
}
