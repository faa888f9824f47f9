/*
 * HTTP client for the backend's REST routes. Each public method names a verb, a relative path and
 * an optional body, and every one of them ends in Send, which builds the request, serializes the
 * body as camel-cased JSON and deserializes the reply into the requested type. Non-success
 * responses become EvsaTraApiException carrying the status code and the response text.
 * FileParameter carries the stream, name and content type for AddMediaToTestAsync, the one
 * multipart upload. The client keeps no state beyond its base URL and the HttpClient passed in,
 * and it neither creates nor disposes that HttpClient.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Api.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace EvsaTra.Api
{
    /// <summary>
    /// Holds a reference to the caller's stream; the stream is disposed together with the request
    /// that sends it in AddMediaToTestAsync, so it cannot be reused afterwards.
    /// </summary>
    public class FileParameter
    {
        public FileParameter(Stream data, string fileName, string contentType)
        {
            Data = data;
            FileName = fileName;
            ContentType = contentType;
        }

        public Stream Data { get; }
        public string FileName { get; }
        public string ContentType { get; }
    }

    public class swaggerClient
    {
        /// <summary>
        /// Shared by all instances; camel-case naming turns UserName into userName on the way out,
        /// and Newtonsoft's case-insensitive matching still maps the replies back.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() };
        private readonly string baseUrl;
        private readonly HttpClient httpClient;

        public swaggerClient(string baseUrl, HttpClient httpClient)
        {
            // TrimEnd removes every trailing slash so that Send can add exactly one: a base of
            // host// becomes host, and the path api/equipment then yields host/api/equipment. A
            // null baseUrl throws here.
            this.baseUrl = baseUrl.TrimEnd('/');
            this.httpClient = httpClient;
        }

        /// <summary>
        /// Free-text ids go through Uri.EscapeDataString, so characters such as / or a space cannot
        /// change the route; Guid ids are written with hyphens by interpolation.
        /// </summary>
        public Task<ActivityDto> GetActivityAsync(string acid, CancellationToken ct = default) => Get<ActivityDto>("api/activity/" + Uri.EscapeDataString(acid), ct);
        public Task<string> CreateActivityAsync(ImportActivityV3Dto body, CancellationToken ct = default) => Send<string>(HttpMethod.Post, "api/activity/v3", body, ct);
        public Task<ICollection<ActivityDto>> SyncActivitiesAsync(SyncActivityDto body, CancellationToken ct = default) => Send<ICollection<ActivityDto>>(HttpMethod.Post, "api/activity/sync", body, ct);

        public Task<ICollection<FieldTestDto>> GetFieldTestListAsync(CancellationToken ct = default) => Get<ICollection<FieldTestDto>>("api/fieldtest", ct);
        public Task<FieldTestDto> GetFieldTestAsync(Guid id, CancellationToken ct = default) => Get<FieldTestDto>($"api/fieldtest/{id}", ct);
        public Task<FieldTestDto> GetFieldTestByShortIdAsync(string shortId, CancellationToken ct = default) => Get<FieldTestDto>("api/fieldtest/short/" + Uri.EscapeDataString(shortId), ct);
        /// <summary>
        /// Create calls deserialize the reply as a Guid; an empty reply body yields Guid.Empty
        /// rather than an error, because Send returns default.
        /// </summary>
        public Task<Guid> CreateFieldTestAsync(FieldTestCreateDto body, CancellationToken ct = default) => Send<Guid>(HttpMethod.Post, "api/fieldtest", body, ct);
        /// <summary>
        /// Calls without a result use Send&lt;object&gt; and drop the value, so only the status
        /// check counts.
        /// </summary>
        public Task UpdateFieldTestAsync(FieldTestUpdateDto body, CancellationToken ct = default) => Send<object>(HttpMethod.Put, "api/fieldtest", body, ct);
        /// <summary>
        /// Passes null as the body, so the POST goes out without content.
        /// </summary>
        public Task JoinFieldTestAsync(Guid id, CancellationToken ct = default) => Send<object>(HttpMethod.Post, $"api/fieldtest/{id}/join", null, ct);
        public Task<ICollection<EquipmentDto>> FieldTestEquipmentAsync(CancellationToken ct = default) => Get<ICollection<EquipmentDto>>("api/fieldtest/equipment", ct);
        public Task<ICollection<FieldTestMediaDto>> GetMediaForTestAsync(Guid id, CancellationToken ct = default) => Get<ICollection<FieldTestMediaDto>>($"api/fieldtest/{id}/media", ct);
        public Task<ICollection<ComponentTestCommentDto>> GetComponentTestCommentByFieldTestAsync(Guid id, CancellationToken ct = default) => Get<ICollection<ComponentTestCommentDto>>($"api/fieldtest/{id}/comment", ct);

        public Task<FieldTestMediaDto> AddMediaToTestAsync(Guid id, Guid componentId, FileParameter file, CancellationToken ct = default)
        {
            // The part wraps the caller's stream directly; the stream is read when the request is
            // sent and is disposed along with the request.
            var part = new StreamContent(file.Data);
            // A null ContentType falls back to application/octet-stream; an invalid one makes
            // Parse throw a FormatException before any request is made.
            part.Headers.ContentType = MediaTypeHeaderValue.Parse(file.ContentType ?? "application/octet-stream");
            // The form field is named file, and a null FileName is replaced by file.
            var content = new MultipartFormDataContent { { part, "file", file.FileName ?? "file" } };
            return Send<FieldTestMediaDto>(HttpMethod.Post, $"api/fieldtest/{id}/media/{componentId}", content, ct);
        }

        public Task<ICollection<ComponentAttributeDto>> GetComponentAttributeListAsync(CancellationToken ct = default) => Get<ICollection<ComponentAttributeDto>>("api/componentattribute", ct);
        public Task<ICollection<ComponentTypeDto>> GetComponentTypeListAsync(CancellationToken ct = default) => Get<ICollection<ComponentTypeDto>>("api/componenttype", ct);
        public Task<Guid> CreateComponentTestAsync(ComponentTestCreateDto body, CancellationToken ct = default) => Send<Guid>(HttpMethod.Post, "api/componenttest", body, ct);
        public Task<ComponentTestDto> GetComponentTestAsync(Guid id, CancellationToken ct = default) => Get<ComponentTestDto>($"api/componenttest/{id}", ct);
        public Task UpdateComponentTestAsync(ComponentTestUpdateDto body, CancellationToken ct = default) => Send<object>(HttpMethod.Put, "api/componenttest", body, ct);
        public Task<ComponentTestCommentDto> CreateComponentTestCommentAsync(ComponentTestCommentCreateDto body, CancellationToken ct = default) => Send<ComponentTestCommentDto>(HttpMethod.Post, "api/componenttestcomment", body, ct);
        public Task DeleteComponentTestCommentAsync(Guid id, CancellationToken ct = default) => Send<object>(HttpMethod.Delete, $"api/componenttestcomment/{id}", null, ct);
        public Task<Guid> CreateTestGoalResultAsync(TestGoalResultCreateDto body, CancellationToken ct = default) => Send<Guid>(HttpMethod.Post, "api/testgoalresult", body, ct);
        public Task UpdateTestGoalResultAsync(TestGoalResultUpdateDto body, CancellationToken ct = default) => Send<object>(HttpMethod.Put, "api/testgoalresult", body, ct);
        public Task<Guid> CreateProConAsync(ProConCreateDto body, CancellationToken ct = default) => Send<Guid>(HttpMethod.Post, "api/procon", body, ct);
        public Task UpdateProConAsync(ProConUpdateDto body, CancellationToken ct = default) => Send<object>(HttpMethod.Put, "api/procon", body, ct);
        public Task<Guid> CreateAttributeValueAsync(AttributeValueCreateDto body, CancellationToken ct = default) => Send<Guid>(HttpMethod.Post, "api/attributevalue", body, ct);
        public Task<AttributeValueDto> GetAttributeValueAsync(Guid id, CancellationToken ct = default) => Get<AttributeValueDto>($"api/attributevalue/{id}", ct);
        public Task UpdateAttributeValueAsync(AttributeValueUpdateDto body, CancellationToken ct = default) => Send<object>(HttpMethod.Put, "api/attributevalue", body, ct);

        public Task DeleteAccountAsync(CancellationToken ct = default) => Send<object>(HttpMethod.Delete, "api/account", null, ct);
        public Task<ICollection<EquipmentDto>> GetEquipmentListAsync(CancellationToken ct = default) => Get<ICollection<EquipmentDto>>("api/equipment", ct);
        public Task<ICollection<EquipmentStatisticsDto>> GetEquipmentStatisticsAsync(CancellationToken ct = default) => Get<ICollection<EquipmentStatisticsDto>>("api/equipment/statistics", ct);

        /// <summary>
        /// A GET is simply a Send with no body.
        /// </summary>
        private Task<T> Get<T>(string path, CancellationToken ct) => Send<T>(HttpMethod.Get, path, null, ct);

        private async Task<T> Send<T>(HttpMethod method, string path, object body, CancellationToken ct)
        {
            // Disposing the request also disposes its content, including a multipart body and the
            // stream inside it.
            using var request = new HttpRequestMessage(method, baseUrl + "/" + path);
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            if (body != null)
            {
                // Ready-made HttpContent, such as the multipart body from AddMediaToTestAsync, is
                // sent unchanged; anything else becomes UTF-8 JSON written with the shared
                // settings.
                request.Content = body as HttpContent ?? new StringContent(JsonConvert.SerializeObject(body, Settings), Encoding.UTF8, "application/json");
            }

            // ConfigureAwait(false) avoids resuming on a captured context. The body is read before
            // the status check, so an error response keeps its text.
            using var response = await httpClient.SendAsync(request, ct).ConfigureAwait(false);
            var text = await response.Content.ReadAsStringAsync(ct).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                // Passes the numeric status, the status code and the raw body text to
                // EvsaTraApiException; for a 404 the message ends in (404).
                throw new EvsaTraApiException($"The HTTP status code of the response was not expected ({(int)response.StatusCode}).", response.StatusCode, text);
            }

            // An empty body gives default(T): null for DTOs and lists, and Guid.Empty for Guid.
            // Otherwise the text must be valid JSON for T, so CreateActivityAsync's string result
            // has to arrive as a quoted JSON string or deserialization throws.
            return string.IsNullOrEmpty(text) ? default : JsonConvert.DeserializeObject<T>(text, Settings);
        }
    }
}
