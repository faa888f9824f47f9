/*
 * Stores one login token as JSON under a fixed secure-storage key and mirrors the value last read,
 * saved or deleted in LastToken, so callers can check it without another storage read.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using EvsaTra.Api;
using EvsaTra.Api.Models.User;
using EvsaTra.Config;
using Xamarin.Essentials;

namespace EvsaTra.Services
{
    /// <summary>
    /// Keeps the login token as JSON in the secure storage; LastToken is the one last read or saved.
    /// </summary>
    public class SecureLoginTokenStore : ILoginTokenStore
    {
        public TokenInfo LastToken { get; private set; }

        public async Task<TokenInfo> GetAsyncOrNull()
        {
            var json = await SecureStorage.GetAsync(AppConstants.LoginTokenKey).ConfigureAwait(false);
            // A missing or empty stored value yields null without attempting deserialization, and
            // LastToken is overwritten in both cases.
            LastToken = string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<TokenInfo>(json);
            return LastToken;
        }

        public async Task SaveAsync(TokenInfo tokenInfo)
        {
            await SecureStorage.SetAsync(AppConstants.LoginTokenKey, JsonConvert.SerializeObject(tokenInfo)).ConfigureAwait(false);
            // LastToken changes only after the storage write has completed.
            LastToken = tokenInfo;
        }

        public Task DeleteAsync()
        {
            SecureStorage.Remove(AppConstants.LoginTokenKey);
            LastToken = null;
            return Task.CompletedTask;
        }
    }
}
