/*
 * Wraps a remote HTTP API behind one client object that shares a single HttpClient between a Refit
 * interface (api) and a generated swaggerClient (client); the constructor builds that handler
 * chain and the remaining methods rely on it. Each network method first asks networkStatusService
 * whether to go on and returns null or false when the answer is false. Exceptions from the remote
 * calls are logged and turned into the same null or false, so a caller sees one failure value for
 * offline, server error and cancellation alike. Every member, the constructor included, times
 * itself with a Stopwatch and writes the elapsed milliseconds to Trace in a finally block, so that
 * line is written on success, early return and exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

using EvsaTra.Api.Models;
using EvsaTra.Api.Models.Activity;
using EvsaTra.Api.Models.Feed;
using EvsaTra.Api.Models.Image;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using Refit;

using Microsoft.Extensions.Logging;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace EvsaTra.Api {
    /// <summary>
    /// Client whose methods each wrap a single remote operation, or a create-then-read pair, in the
    /// same pattern: network check, call, log on failure, trace the timing.
    /// </summary>
    public class EvsaTraClient : IEvsaTraClient, IDisposable {
        /// <summary>
        /// Refit proxy built over httpClient with camel-case JSON; used for activity posts, images,
        /// feedback, registration, user info, news feed and the token exchange.
        /// </summary>
        private readonly IEvsatraRestApi api;
        /// <summary>
        /// Combined with platform and model into the UserSource text sent at registration; never
        /// null, because the constructor throws on null.
        /// </summary>
        private readonly string brand;
        private readonly string clientId;
        /// <summary>
        /// May be null; it is attached to this client in the constructor and receives the cookies
        /// that GetCookiesAsync collects.
        /// </summary>
        private readonly BaseCookieHandler cookieHandler;
        /// <summary>
        /// The single HttpClient behind both api and client, so the default headers and the handler
        /// chain apply to requests from either one; Dispose releases it.
        /// </summary>
        private readonly System.Net.Http.HttpClient httpClient;
        private readonly ILogger logger;
        private readonly string model;
        /// <summary>
        /// Consulted at the start of every network method; a false result ends the call before any
        /// request is sent.
        /// </summary>
        private readonly INetworkStatusService networkStatusService;
        private readonly string platform;
        /// <summary>
        /// Generated client that takes the same httpClient and the base address as a string; used
        /// for field tests, components, comments, media, equipment and activity sync.
        /// </summary>
        private readonly swaggerClient client;
        private readonly Uri _baseUri;

        /// <summary>
        /// Throws ArgumentNullException for a null baseUri, clientId, platform, brand or model;
        /// networkStatusService, cookieHandler and logger are stored without a check, and
        /// authService and messageHandlerFactory are used at once. The order of steps matters: the
        /// inner handler is configured, then put under the authentication handler, and only then is
        /// the HttpClient built on that chain.
        /// </summary>
        public EvsaTraClient (INetworkStatusService networkStatusService, Uri baseUri, string clientId, string platform, string brand, string model, ILogger<EvsaTraClient> logger, BaseCookieHandler cookieHandler, IAuthService authService, Func<HttpMessageHandler> messageHandlerFactory) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                this._baseUri = baseUri ?? throw new ArgumentNullException(nameof(baseUri));

                this.networkStatusService = networkStatusService;
                this.clientId = clientId ?? throw new ArgumentNullException(nameof(clientId));
                this.platform = platform ?? throw new ArgumentNullException(nameof(platform));
                this.brand = brand ?? throw new ArgumentNullException(nameof(brand));
                this.model = model ?? throw new ArgumentNullException(nameof(model));
                this.cookieHandler = cookieHandler;
                // Gives the cookie handler a reference back to this client before any request can
                // be sent; the null-conditional call skips this when no handler is supplied.
                cookieHandler?.Attach(this);

                // The factory decides the transport; the settings below are applied only when it
                // returns a plain HttpClientHandler, so any other handler type keeps its own
                // settings.
                var innerHandler = messageHandlerFactory();
                if (innerHandler is HttpClientHandler httpHandler) {
                    // Lets the handler inflate gzip and deflate bodies itself, so the generated
                    // client and Refit always read plain content.
                    httpHandler.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
                    httpHandler.AllowAutoRedirect = true;
                    httpHandler.UseCookies = true;
                }

                // The authentication handler becomes the outer layer and the factory's handler the
                // inner one, so each request passes through authentication before it reaches the
                // transport; InnerHandler has to be set here, before the HttpClient sends its
                // first request.
                var handler = authService.AuthenticatedHttpClientHandler;
                handler.InnerHandler = innerHandler;

                // Built with the one-argument constructor, so disposing the HttpClient also
                // disposes the handler chain beneath it.
                this.httpClient = new System.Net.Http.HttpClient(handler) {
                    BaseAddress = BaseUri,
                };
                client = new swaggerClient(BaseUri.ToString(), httpClient);
                // The language tag is read once, at construction; for a UI culture of de-DE every
                // later request carries "de-DE" even if the culture changes afterwards.
                httpClient.DefaultRequestHeaders.Add("Accept-Language", CultureInfo.CurrentUICulture.IetfLanguageTag);
                httpClient.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
                // The camel-case resolver makes Refit's JSON match the generated client's naming,
                // so a property named PictureFileName goes out as "pictureFileName".
                this.api = RestService.For<IEvsatraRestApi>(httpClient, new RefitSettings {
                    ContentSerializer = new NewtonsoftJsonContentSerializer(
                    new JsonSerializerSettings {
                        ContractResolver = new CamelCasePropertyNamesContractResolver()
                    }
                )
                });
                // The logger is stored last; the methods below call it without a null check,
                // except PostFeedbackAsync and the RegisterAsync overloads, which use the
                // null-conditional form.
                this.logger = logger;
            } finally {
                // The finally block writes the timing even when a null argument throws above.
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.ctor {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }
        }

        /// <summary>
        /// Returns the address given to the constructor; the same value is used as
        /// httpClient.BaseAddress and as the generated client's base URL.
        /// </summary>
        public Uri BaseUri {
            get {
                var methodTimerStopwatch = Stopwatch.StartNew();
                try {
                    return _baseUri;
                } finally {
                    methodTimerStopwatch.Stop();
                    Trace.WriteLine($"{nameof(EvsaTraClient)}.get_BaseUri {methodTimerStopwatch.ElapsedMilliseconds}ms");
                }
            }
        }

        /// <summary>
        /// Uploads one picture as a multipart request with a fixed image/jpeg content type,
        /// whatever the bytes hold; returns true only after a 2xx response.
        /// </summary>
        public async Task<bool> PushActivityMediaAsync(RestPicture wrapper, CancellationToken ct = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return false;
                }

                // The using declaration keeps the stream open until the method ends, after the
                // awaited upload has read it; a null PictureBytes makes the MemoryStream
                // constructor throw, which ends in the catch and yields false.
                using var ms = new MemoryStream(wrapper.PictureBytes);
                var fileItem = new StreamPart(
                    ms,
                    wrapper.PictureFileName,
                    "image/jpeg");

                // Acid, the capture time, the coordinates and Metadata travel as separate fields
                // next to the file part.
                var response = await api.PostActivityImage(
                    wrapper.Acid,
                    wrapper.DateTimeOriginal,
                    wrapper.Longitude,
                    wrapper.Latitude,
                    wrapper.Metadata,
                    fileItem,
                    ct).ConfigureAwait(false);

                // Turns a non-2xx response into an exception so that the catch below reports it as
                // false instead of returning true.
                response.EnsureSuccessStatusCode();

                return true;
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to post picture");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(PushActivityMediaAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return false;
        }

        /// <summary>
        /// Posts the activity through the Refit interface and returns the server's view of it, or
        /// null when offline or on any failure.
        /// </summary>
        public async Task<ActivityViewResult> PushActivityAsync(RestActivityWrapper wrapper, CancellationToken ct = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return await api.PostActivityAsync(wrapper, ct).ConfigureAwait(false);
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to load Activity");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(PushActivityAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Reads one activity through the generated client; an unknown id, a server error and no
        /// connection all come back as null.
        /// </summary>
        public async Task<ActivityDto> GetActivityAsync(string activityId, CancellationToken ct = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return await client.GetActivityAsync(activityId, ct);
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to GetActivityAsync");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetActivityAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Overload that sends the newer import DTO through the generated client and returns the
        /// server's string result; it writes the same trace name as the Refit-based overload above.
        /// </summary>
        public async Task<string> PushActivityAsync(ImportActivityV3Dto importActivity, CancellationToken ct = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return await client.CreateActivityAsync(importActivity, ct);
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to push Activity");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(PushActivityAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// ToList copies the returned collection into a List; a null collection from the client
        /// makes ToList throw, which lands in the catch and also yields null.
        /// </summary>
        public async Task<List<ActivityDto>> SyncActivitiesAsync(SyncActivityDto sync, CancellationToken ct = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return (await client.SyncActivitiesAsync(sync, ct).ConfigureAwait(false)).ToList();
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to SyncActivites");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(SyncActivitiesAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Same list-copy pattern as SyncActivitiesAsync, without a cancellation token.
        /// </summary>
        public async Task<List<FieldTestDto>> GetFieldTestListAsync() {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return (await client.GetFieldTestListAsync().ConfigureAwait(false)).ToList();
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to GetFieldTestListAsync");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetFieldTestListAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        public async Task<List<ComponentAttributeDto>> GetComponentAttributeListAsync() {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return (await client.GetComponentAttributeListAsync().ConfigureAwait(false)).ToList();
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to GetComponentAttributeListAsync");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetComponentAttributeListAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Fetches component types; the method name differs from the client call it wraps.
        /// </summary>
        public async Task<List<ComponentTypeDto>> GetComponentsListAsync() {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return (await client.GetComponentTypeListAsync().ConfigureAwait(false)).ToList();
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to GetComponentsListAsync");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetComponentsListAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Two round trips: create returns an id, then the full record is read back, so the result
        /// carries fields the server filled in.
        /// </summary>
        public async Task<ComponentTestDto> CreateComponentTest(ComponentTestCreateDto componentTest) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                var id = await client.CreateComponentTestAsync(componentTest).ConfigureAwait(false);

                // An empty Guid is treated as a failed creation; throwing here routes it through
                // the same catch as transport errors, so the caller gets null.
                if (id == default(Guid)) {
                    throw new Exception("Creation of test failed!");
                }

                return await client.GetComponentTestAsync(id).ConfigureAwait(false);
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to CreateComponentTest");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(CreateComponentTest)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Returns true as soon as the update call completes without an exception; the client call
        /// returns no result here.
        /// </summary>
        public async Task<bool> UpdateComponentTest(ComponentTestUpdateDto dto) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return false;
                }

                await client.UpdateComponentTestAsync(dto);

                return true;
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to UpdateComponentTest");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(UpdateComponentTest)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return false;
        }

        public async Task<FieldTestDto> GetFieldTestAsync(Guid id) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return await client.GetFieldTestAsync(id).ConfigureAwait(false);
            } catch(Exception ex) {
                logger.LogError(ex, $"Failed to {nameof(GetFieldTestAsync)} {id}");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetFieldTestAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Updates, then reads the record back through fieldTest.Id; the id argument is used only
        /// in the error log text.
        /// </summary>
        public async Task<FieldTestDto> UpdateFieldTestAsync(Guid id, FieldTestUpdateDto fieldTest) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                await client.UpdateFieldTestAsync(fieldTest).ConfigureAwait(false);

                return await client.GetFieldTestAsync(fieldTest.Id).ConfigureAwait(false);
            } catch(Exception ex) {
                logger.LogError(ex, $"Failed to {nameof(UpdateFieldTestAsync)} {id}");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(UpdateFieldTestAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        public async Task<List<FieldTestMediaDto>> GetFieldTestMediaListAsync(Guid fieldTestId) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return (await client.GetMediaForTestAsync(fieldTestId).ConfigureAwait(false)).ToList();
            } catch(Exception ex) {
                logger.LogError(ex, $"Failed to {nameof(GetFieldTestMediaListAsync)} {fieldTestId}");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetFieldTestMediaListAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Uploads raw bytes with the caller's filename and content type and returns the media
        /// record the server creates for that test and component.
        /// </summary>
        public async Task<FieldTestMediaDto> UploadFieldTestMedia(Guid fieldTestId, Guid componentId, byte[] bytes, string filename, string contentType) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                // Size is logged in kilobytes with no decimals; 3000 bytes gives 2.9296875,
                // written as "3 KB". A null bytes array throws here and ends in the catch with
                // null.
                logger.LogInformation($"Uploading Media ({bytes.Length / 1024.0:F0} KB)");
                // await using disposes the stream asynchronously once the upload has completed and
                // the method leaves this scope.
                await using var ms = new MemoryStream(bytes);

                return await client.AddMediaToTestAsync(fieldTestId, componentId, new FileParameter(ms, filename, contentType)).ConfigureAwait(false);
            } catch(Exception ex) {
                logger.LogError(ex, $"Failed to {nameof(UploadFieldTestMedia)} {fieldTestId}");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(UploadFieldTestMedia)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Loads every component-test comment of one field test in a single call.
        /// </summary>
        public async Task<List<ComponentTestCommentDto>> GetCommentListAsync(Guid fieldTestId) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return (await client.GetComponentTestCommentByFieldTestAsync(fieldTestId).ConfigureAwait(false)).ToList();
            } catch(Exception ex) {
                logger.LogError(ex, $"Failed to {nameof(GetFieldTestMediaListAsync)} {fieldTestId}");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetCommentListAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// The comment DTO alone identifies its target; fieldTestId only appears in the error log.
        /// </summary>
        public async Task<ComponentTestCommentDto> AddCommentAsync(Guid fieldTestId, ComponentTestCommentCreateDto comment) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return await client.CreateComponentTestCommentAsync(comment);
            } catch(Exception ex) {
                logger.LogError(ex, $"Failed to {nameof(GetFieldTestMediaListAsync)} {fieldTestId}");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(AddCommentAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Deletes by itemId alone; fieldTestId is used only for the log text. Returns true when
        /// the call completes without an exception.
        /// </summary>
        public async Task<bool> DeleteCommentAsync(Guid fieldTestId, Guid itemId) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return false;
                }

                await client.DeleteComponentTestCommentAsync(itemId);

                return true;
            } catch(Exception ex) {
                logger.LogError(ex, $"Failed to {nameof(GetFieldTestMediaListAsync)} {fieldTestId}");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(DeleteCommentAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return false;
        }

        /// <summary>
        /// Only testCaseUpdate is sent; fieldTestId and componentId serve the error log.
        /// </summary>
        public async Task<bool> UpdateTestCaseResult(Guid fieldTestId, Guid componentId, TestGoalResultUpdateDto testCaseUpdate) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return false;
                }

                await client.UpdateTestGoalResultAsync(testCaseUpdate);

                return true;
            } catch(Exception ex) {
                logger.LogError(ex, $"Failed to {nameof(UpdateTestCaseResult)} {fieldTestId} {componentId}");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(UpdateTestCaseResult)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return false;
        }

        /// <summary>
        /// Unlike CreateComponentTest, the result is not read back from the server: it is built
        /// locally from the request plus the returned id.
        /// </summary>
        public async Task<TestGoalResultDto> CreateTestCaseResult(Guid fieldTestId, Guid componentTestId, TestGoalResultCreateDto testCaseCreateDto) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                var id = await client.CreateTestGoalResultAsync(testCaseCreateDto);

                // Indate is the device clock at the moment of creation, not a server timestamp,
                // and TestGoalId is copied from the request's TestId. A request with Value 5 and
                // Note "ok" gives a DTO with the same Value and Note and the new id.
                var createdTestCase = new TestGoalResultDto() {
                    Value = testCaseCreateDto.Value,
                    ComponentTestId = testCaseCreateDto.ComponentTestId,
                    Id = id,
                    Indate = DateTimeOffset.Now,
                    Note = testCaseCreateDto.Note,
                    TestGoalId = testCaseCreateDto.TestId
                };

                return createdTestCase;
            } catch(Exception ex) {
                logger.LogError(ex, $"Failed to {nameof(CreateTestCaseResult)} {fieldTestId} {componentTestId}");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(CreateTestCaseResult)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Returns the new id, or null when offline or when the call fails.
        /// </summary>
        public async Task<Guid?> AddProCon([NotNull] ProConCreateDto proConItem) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                // This check sits outside the inner try, so ArgumentNullException reaches the
                // caller instead of being logged and turned into null.
                if (proConItem == null) {
                    throw new ArgumentNullException(nameof(proConItem));
                }

                // The inner try catches remote failures only, so the outer finally still writes
                // the timing when the argument check throws.
                try {
                    if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                        return null;
                    }

                    return await client.CreateProConAsync(proConItem).ConfigureAwait(false);
                } catch(Exception ex) {
                    logger.LogError(ex, $"Failed to {nameof(AddProCon)} {proConItem.ComponentTestId}");
                }

                return default(Guid?);
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(AddProCon)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }
        }

        /// <summary>
        /// Same layout as AddProCon: a null argument throws to the caller, while offline or remote
        /// failure gives false.
        /// </summary>
        public async Task<bool> UpdateProCon([NotNull] ProConUpdateDto proConItem) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (proConItem == null) {
                    throw new ArgumentNullException(nameof(proConItem));
                }

                try {
                    if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                        return false;
                    }

                    await client.UpdateProConAsync(proConItem).ConfigureAwait(false);

                    return true;
                } catch(Exception ex) {
                    logger.LogError(ex, $"Failed to {nameof(UpdateProCon)} {proConItem.Id}");
                }

                return false;
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(UpdateProCon)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }
        }

        /// <summary>
        /// Create-then-read like CreateComponentTest, but the returned id is passed on without a
        /// check for an empty Guid.
        /// </summary>
        public async Task<AttributeValueDto> AddDetailOrCustomization(Guid fieldTestId, Guid componentId, AttributeValueCreateDto attributeValue) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                var id = await client.CreateAttributeValueAsync(attributeValue).ConfigureAwait(false);
                return await client.GetAttributeValueAsync(id).ConfigureAwait(false);
            } catch(Exception ex) {
                logger.LogError(ex, $"Failed to {nameof(AddDetailOrCustomization)} {fieldTestId} {componentId}");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(AddDetailOrCustomization)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// fieldTestId and componentId only feed the log; the update DTO alone is sent, and true
        /// means the call raised no exception.
        /// </summary>
        public async Task<bool> UpdateDetailOrCustomization(Guid fieldTestId, Guid componentId, AttributeValueUpdateDto attributeValue) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return false;
                }

                await client.UpdateAttributeValueAsync(attributeValue).ConfigureAwait(false);

                return true;
            } catch(Exception ex) {
                logger.LogError(ex, $"Failed to {nameof(AddDetailOrCustomization)} {fieldTestId} {componentId}");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(UpdateDetailOrCustomization)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return false;
        }

        /// <summary>
        /// Returns the new field test's id, or null when offline or on failure.
        /// </summary>
        public async Task<Guid?> CreateFieldTest(FieldTestCreateDto createDto, CancellationToken ct = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return await client.CreateFieldTestAsync(createDto).ConfigureAwait(false);
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to create field test");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(CreateFieldTest)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return default(Guid?);
        }

        /// <summary>
        /// Looks a field test up by its short id; the token is passed on, so cancellation surfaces
        /// as an exception that the catch turns into null.
        /// </summary>
        public async Task<FieldTestDto> GetFieldTestByShortIdAsync(string shortId, CancellationToken ct = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return await client.GetFieldTestByShortIdAsync(shortId, ct).ConfigureAwait(false);
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to GetFieldTestByShortIdAsync");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetFieldTestByShortIdAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// True once the join call completes; false when offline or when it throws.
        /// </summary>
        public async Task<bool> JoinFieldTest(Guid fieldTestId, CancellationToken ct = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return false;
                }

                await client.JoinFieldTestAsync(fieldTestId, ct).ConfigureAwait(false);

                return true;
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to GetFieldTestByShortIdAsync");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(JoinFieldTest)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return false;
        }

        /// <summary>
        /// Equipment list for field tests, copied into a List.
        /// </summary>
        public async Task<List<EquipmentDto>> GetFieldTestEquipments(CancellationToken ct = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return (await client.FieldTestEquipmentAsync(ct).ConfigureAwait(false)).ToList();
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to GetFieldTestByShortIdAsync");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetFieldTestEquipments)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Issues the account deletion for whoever the authentication handler signs in as; no local
        /// state is changed here.
        /// </summary>
        public async Task<bool> DeleteAccount() {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return false;
                }

                await client.DeleteAccountAsync();

                return true;
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to GetFieldTestByShortIdAsync");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(DeleteAccount)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return false;
        }

        /// <summary>
        /// Uses a flag instead of early returns: false when offline or when the post throws, true
        /// only after the post completes.
        /// </summary>
        public async Task<bool> PostFeedbackAsync(UserFeedback userFeedback, CancellationToken cancellationToken = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                var sent = false;
                try {
                    if (networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                        await api.PostFeedbackAsync(userFeedback, cancellationToken).ConfigureAwait(false);
                        sent = true;
                    }
                } catch (Exception ex) {
                    // The null-conditional call lets this path run even when no logger was
                    // supplied.
                    logger?.LogWarning(ex, "Error sending feeback");
                }

                return sent;
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(PostFeedbackAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }
        }

        /// <summary>
        /// Sends the registration DTO after overwriting its UserSource, so the caller's object is
        /// changed as a side effect.
        /// </summary>
        public async Task<bool> RegisterAsync(UserRegisterDto userRegister, CancellationToken cancellationToken = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                var success = false;
                try {
                    if (networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                        // brand and model are readonly and checked for null in the constructor, so
                        // both branches always add them here: platform "p", brand "b" and model
                        // "m" give "p (b m)".
                        var aggregatedSource = $"{platform}{(brand != null ? " (" + brand + (model != null ? " " + model : string.Empty) + ")" : string.Empty)}";
                        userRegister.UserSource = aggregatedSource;
                        await api.PostRegisterAsync(userRegister, cancellationToken);
                        success = true;
                    }
                } catch (Exception ex) {
                    logger?.LogWarning(ex, "Registration error");
                }

                return success;
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(RegisterAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }
        }

        /// <summary>
        /// Form-field variant of registration; builds the same UserSource text and passes it as its
        /// own argument instead of setting it on a DTO.
        /// </summary>
        public async Task<bool> RegisterAsync(string userName, string firstName, string lastName, string email, string password, string confirmPassword, CancellationToken cancellationToken = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                var success = false;
                try {
                    if (networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                        var aggregatedSource = $"{platform}{(brand != null ? " (" + brand + (model != null ? " " + model : string.Empty) + ")" : string.Empty)}";

                        await api.PostRegisterAsync(userName, firstName, lastName, email, password, confirmPassword, aggregatedSource, cancellationToken).ConfigureAwait(false);
                        success = true;
                    }
                } catch (Exception ex) {
                    logger?.LogWarning(ex, "Registration error");
                }

                return success;
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(RegisterAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }
        }

        /// <summary>
        /// Reads the signed-in user's profile through the Refit interface.
        /// </summary>
        public async Task<UserInfoDto> GetUserInfoAsync(CancellationToken cancellationToken = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return await api.GetUserInfoAsync(cancellationToken).ConfigureAwait(false);
            } catch (Exception ex) {
                logger.LogError(ex, "Failed to load UserInfo");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetUserInfoAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Returns the updated profile from the server, or null when offline or when the update
        /// throws.
        /// </summary>
        public async Task<UserInfoDto> UpdateProfileAsync(UserUpdateDto userUpdate, CancellationToken cancellationToken = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                UserInfoDto userInfo = null;

                try {
                    if (networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                        userInfo = await api.UpdateUserAsync(userUpdate, cancellationToken).ConfigureAwait(false);
                    }
                } catch(Exception ex) {
                    logger.LogError(ex, "Error updating user");
                }

                return userInfo;
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(UpdateProfileAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }
        }

        /// <summary>
        /// Passes the paging values straight through; with startIndex 20 and counter 10 the server
        /// is asked for the next ten entries after the first twenty.
        /// </summary>
        public async Task<Feed[]> GetNewsFeedAsync(int startIndex, int counter, CancellationToken cancellationToken = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return await api.GetNewsFeedAsync(startIndex, counter, cancellationToken).ConfigureAwait(false);
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to get GetNewsFeedAsync");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetNewsFeedAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Statistics per piece of equipment, copied into a List.
        /// </summary>
        public async Task<List<EquipmentStatisticsDto>> GetEquipmentsStatisticsAsync(CancellationToken cancellationToken = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                return (await client.GetEquipmentStatisticsAsync(cancellationToken)).ToList();
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to get GetEquipmentsStatisticsAsync");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetEquipmentsStatisticsAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Exchanges the current authentication for cookies, hands them to the cookie handler and
        /// returns them; virtual so that a subclass can replace the exchange.
        /// </summary>
        public virtual async Task<string[]> GetCookiesAsync(CancellationToken cancellationToken = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                var response = await api.PostTokenExchangeAsync(cancellationToken).ConfigureAwait(false);

                // A non-2xx response throws here and the catch returns null before anything
                // reaches the cookie store.
                response.EnsureSuccessStatusCode();

                // Compile the cookies
                var cookies = new[] {
                    "accept-cookie=1"
                }.Concat(response.Headers.GetValues("Set-Cookie")).ToArray();

                // The fixed first entry means the array is never empty at this point, so the store
                // is always called once the exchange succeeds.
                if (cookies.Any()) {
                    this.cookieHandler.PutIntoStore(cookies);
                }

                return cookies;
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to load cookies");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetCookiesAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return null;
        }

        /// <summary>
        /// Collects the result in a local set before the try, so any failure leaves it null and it
        /// is returned after the finally.
        /// </summary>
        public async Task<List<EquipmentDto>> GetEquipmentsAsync(CancellationToken cancellationToken = default(CancellationToken)) {
            var methodTimerStopwatch = Stopwatch.StartNew();
            List<EquipmentDto> equipments = null;
            try {
                if (!networkStatusService.NotifyIfNoInternetConnectionAvailable()) {
                    return null;
                }

                var list = await client.GetEquipmentListAsync(cancellationToken);
                equipments = list.ToList();
            } catch(Exception ex) {
                logger.LogError(ex, "Failed to load equipments");
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(GetEquipmentsAsync)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }

            return equipments;
        }

        /// <summary>
        /// Disposing the HttpClient also disposes the authentication handler and the inner handler,
        /// because of the constructor overload used; both api and client share that HttpClient, so
        /// neither should be used afterwards.
        /// </summary>
        public void Dispose() {
            var methodTimerStopwatch = Stopwatch.StartNew();
            try {
                this.httpClient?.Dispose();
            } finally {
                methodTimerStopwatch.Stop();
                Trace.WriteLine($"{nameof(EvsaTraClient)}.{nameof(Dispose)} {methodTimerStopwatch.ElapsedMilliseconds}ms");
            }
        }
    }
}
