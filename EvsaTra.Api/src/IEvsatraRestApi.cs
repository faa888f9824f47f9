/*
 * Refit interfaces whose attributes define the HTTP routes, and Refit generates their
 * implementation. Parameters marked [Body] become the request body, and parameters that fill no
 * route placeholder are sent as query-string values.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Api.Models;
using EvsaTra.Api.Models.Activity;
using EvsaTra.Api.Models.Feed;
using EvsaTra.Api.Models.User;
using Refit;

namespace EvsaTra.Api
{
    public interface IEvsatraRestApi
    {
        [Post("/api/account/userinfo")]
        Task<UserInfoDto> UpdateUserAsync([Body] UserUpdateDto userUpdate, CancellationToken cancellationToken);

        [Get("/api/account/userinfo")]
        Task<UserInfoDto> GetUserInfoAsync(CancellationToken cancellationToken);

        /// <summary>
        /// startIndex and counter have no route placeholder, so they go out as query parameters.
        /// </summary>
        [Get("/api/newsfeed")]
        Task<Feed[]> GetNewsFeedAsync(int startIndex, int counter, CancellationToken cancellationToken);

        [Post("/api/account/register")]
        Task PostRegisterAsync([Body] UserRegisterDto userRegister, CancellationToken cancellationToken);

        [Post("/api/account/register")]
        Task PostRegisterAsync(string userName, string firstName, string lastName, string email, string password, string confirmPassword, string userSource, CancellationToken cancellationToken);

        [Post("/api/activity")]
        Task<ActivityViewResult> PostActivityAsync([Body] RestActivityWrapper restActivityWrapper, CancellationToken cancellationToken);

        [Post("/api/feedback")]
        Task PostFeedbackAsync([Body] UserFeedback feedback, CancellationToken cancellationToken);

        /// <summary>
        /// Returns the raw HttpResponseMessage, so the status and headers reach the caller instead
        /// of a deserialized body.
        /// </summary>
        [Post("/api/account/tokenexchange")]
        Task<HttpResponseMessage> PostTokenExchangeAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Multipart sends each argument as its own form part, with the image bytes in the
        /// StreamPart, while acid fills the route.
        /// </summary>
        [Multipart]
        [Post("/api/activity/{acid}/image")]
        Task<HttpResponseMessage> PostActivityImage(string acid, string dateTimeOriginal, double? longitude, double? latitude, string metaData, StreamPart bytes, CancellationToken token);
    }

    /// <summary>
    /// Kept apart from IEvsatraRestApi; its route has no /api prefix, and it sends the dictionary
    /// form-url-encoded, one field per entry, and reads back a LoginResult.
    /// </summary>
    public interface IEvsatraTokenEndpoint
    {
        [Post("/token")]
        Task<LoginResult> PostTokenAsync([Body(BodySerializationMethod.UrlEncoded)] Dictionary<string, object> properties, CancellationToken cancellationToken);
    }
}
