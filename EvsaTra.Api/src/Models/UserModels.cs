/*
 * User-side models: UserFeedback is the feedback body, LoginResult maps the token endpoint's JSON
 * names through JsonProperty, and TokenInfo holds a stored token with checks on its validity.
 */
using System;
using Newtonsoft.Json;

namespace EvsaTra.Api.Models
{
    public class UserFeedback
    {
        public string Feedback { get; set; }
    }
}

namespace EvsaTra.Api.Models.User
{
    public class LoginResult
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("userName")]
        public string UserName { get; set; }

        [JsonProperty("roles")]
        public string Roles { get; set; }
    }

    public class TokenInfo
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string[] Roles { get; set; }

        public bool IsTokenExpired() => ExpirationDate <= DateTime.Now;

        /// <summary>
        /// Example: an expired token that has a refresh token is still valid, one without a refresh
        /// token is not, and an empty AccessToken is never valid.
        /// </summary>
        public bool IsValidLogin() => !string.IsNullOrEmpty(AccessToken) && (!IsTokenExpired() || !string.IsNullOrEmpty(RefreshToken));
    }
}
