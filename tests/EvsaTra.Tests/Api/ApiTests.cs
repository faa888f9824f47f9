/*
 * Integration tests that drive the EvsaTra client against a real EvsaTra server started inside the
 * test process. ApiSession starts the server on a loopback port and builds an AuthService and an
 * EvsaTraClient aimed at it. The session itself fills the roles of token store, network status
 * service and login prompter, so tokens stay in memory in LastToken and a login prompt runs
 * whatever Prompt holds. Every test creates its own session with StartAsync and disposes it
 * through await using, which stops that test's server. Most tests first call RegisterAndLoginAsync
 * so that later calls carry a token.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EvsaTra.Api;
using EvsaTra.Api.Models.User;
using EvsaTra.Core;
using EvsaTra.Server;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace EvsaTra.Tests.Api
{
    public sealed class ApiSession : IAsyncDisposable, ILoginTokenStore, INetworkStatusService, IAuthPrompter
    {
        /// <summary>
        /// Kept only so that DisposeAsync can stop the host that StartAsync created.
        /// </summary>
        private WebApplication server;

        public AuthService Auth { get; private set; }
        public EvsaTraClient Client { get; private set; }
        public TokenInfo LastToken { get; private set; }
        /// <summary>
        /// By default the prompt declines, so a call that needs a login fails instead of logging
        /// in; a test replaces it to make the prompt log in.
        /// </summary>
        public Func<Task<bool>> Prompt { get; set; } = () => Task.FromResult(false);

        public static async Task<ApiSession> StartAsync(params string[] settings)
        {
            // Port 0 lets the operating system choose a free port; the settings are passed as
            // command-line style arguments, such as "--EVSATRA_TOKEN_SECONDS=1".
            var session = new ApiSession { server = EvsaTraServer.Create(settings.Append("--urls=http://127.0.0.1:0").ToArray()) };
            await session.server.StartAsync();
            // The real address, with the chosen port, is read back only after the server has
            // started.
            var baseUri = new Uri(session.server.Urls.First());
            session.Auth = new AuthService(session, session, session, NullLogger<AuthService>.Instance, baseUri, "tests", () => new HttpClientHandler());
            session.Client = new EvsaTraClient(session, baseUri, "tests", "Linux", "Test", "Host", NullLogger<EvsaTraClient>.Instance, new BaseCookieHandler(), session.Auth, () => new HttpClientHandler());
            return session;
        }

        public async Task<bool> RegisterAndLoginAsync(string name, string password = "secret")
        {
            var dto = new UserRegisterDto { UserName = name, Email = name + "@mail.test", Firstname = "F", Lastname = "L", Password = password, ConfirmPassword = password };
            return await Client.RegisterAsync(dto) && await Auth.LoginAsync(name, password);
        }

        /// <summary>
        /// The token store is memory only: SaveAsync keeps the last saved token and DeleteAsync
        /// clears it, so tests can read LastToken to see a renewal.
        /// </summary>
        public Task<TokenInfo> GetAsyncOrNull() => Task.FromResult(LastToken);
        public Task SaveAsync(TokenInfo tokenInfo) => Task.FromResult(LastToken = tokenInfo);
        public Task DeleteAsync() => Task.FromResult(LastToken = null);

        /// <summary>
        /// Network checks always report a connection, so the client never stops a request for being
        /// offline.
        /// </summary>
        public bool IsInternetConnectionAvailable => true;
        public bool IsWifiInternetConnectionAvailable => true;
        public bool NotifyIfNoInternetConnectionAvailable() => true;
        public event PropertyChangedEventHandler PropertyChanged;
        public Task<bool> PromptLoginAsync() => Prompt();
        public void Dispose() { }

        public async ValueTask DisposeAsync()
        {
            // The client is disposed before the server it talks to is stopped.
            Client.Dispose();
            await server.DisposeAsync();
        }
    }

    public class ApiTests
    {
        [Fact]
        public async Task RegisteredUserCanLogInByNameOrEmail()
        {
            await using var s = await ApiSession.StartAsync();

            Assert.True(await s.RegisterAndLoginAsync("anna"));
            Assert.True(await s.Auth.IsLoggedIn());
            // The same account also logs in by its e-mail; registering the taken name again must
            // then be refused.
            Assert.True(await s.Auth.LoginAsync("anna@mail.test", "secret"));
            Assert.False(await s.Client.RegisterAsync(new UserRegisterDto { UserName = "anna", Password = "x", ConfirmPassword = "x" }));
        }

        [Fact]
        public async Task WrongPasswordIsRefused()
        {
            await using var s = await ApiSession.StartAsync();
            await s.Client.RegisterAsync(new UserRegisterDto { UserName = "ben", Password = "right", ConfirmPassword = "right" });

            Assert.False(await s.Auth.LoginAsync("ben", "wrong"));
            // After the refused login no token is stored; the default prompt declines, so the user
            // info call yields null.
            Assert.False(await s.Auth.IsLoggedIn());
            Assert.Null(await s.Client.GetUserInfoAsync());
        }

        [Fact]
        public async Task RequestWithoutTokenPromptsForLoginAndGoesThrough()
        {
            await using var s = await ApiSession.StartAsync();
            await s.Client.RegisterAsync(new UserRegisterDto { UserName = "gus", Password = "secret", ConfirmPassword = "secret" });
            // There is no token yet, so the client's request has to go through the prompt, which
            // here logs in and lets the request finish.
            s.Prompt = () => s.Auth.LoginAsync("gus", "secret");

            Assert.Equal("gus", (await s.Client.GetUserInfoAsync())?.UserName);
        }

        [Fact]
        public async Task UpdatedProfileIsReadBack()
        {
            await using var s = await ApiSession.StartAsync();
            await s.RegisterAndLoginAsync("cleo");

            var updated = await s.Client.UpdateProfileAsync(new UserUpdateDto { FirstName = "Cleo", LastName = "Mar", Weight = 61, VO2 = 55, Size = 1.7 });
            var info = await s.Client.GetUserInfoAsync();

            Assert.Equal("Cleo", updated.FirstName);
            Assert.Equal(("cleo", "Cleo", "Mar", 61, 55, 1.7), (info.UserName, info.FirstName, info.LastName, info.Weight, info.VO2max, info.Size));
        }

        [Fact]
        public async Task ExpiredTokenIsRenewed()
        {
            // The server setting gives tokens a one-second lifetime; the 1500 ms wait below lets
            // the first token expire.
            await using var s = await ApiSession.StartAsync("--EVSATRA_TOKEN_SECONDS=1");
            await s.RegisterAndLoginAsync("dora");
            var first = s.LastToken.AccessToken;
            await Task.Delay(1500);

            Assert.Equal("dora", (await s.Client.GetUserInfoAsync())?.UserName);
            // LastToken changes only through SaveAsync, so a different access token shows that a
            // renewed token was saved.
            Assert.NotEqual(first, s.LastToken.AccessToken);
        }

        [Fact]
        public async Task PostedActivitiesComeBackInNewsFeedPaged()
        {
            await using var s = await ApiSession.StartAsync();
            await s.RegisterAndLoginAsync("emil");
            for (var i = 0; i < 3; i++)
            {
                // The activities start one day (86,400 s) apart, so "Ride 2" is the newest.
                var start = 1_700_000_000L + i * 86_400;
                var acid = await s.Client.PushActivityAsync(new ImportActivityV3Dto
                {
                    Share = true,
                    Activity = new ActivityInfo { Name = "Ride " + i, SportType = 2 },
                    Data = new[] { new ImportActivityItemDto { Timestamp = start, Elevation = 100 }, new ImportActivityItemDto { Timestamp = start + 600, Distance = 5000, Elevation = 130, Speed = 8 } }
                });
                Assert.NotNull(acid);
            }

            // Pages are asked for with an offset and a count: offset 0 and count 2 give the two
            // newest, offset 2 gives the single remaining ride.
            var firstPage = await s.Client.GetNewsFeedAsync(0, 2);
            var secondPage = await s.Client.GetNewsFeedAsync(2, 2);

            Assert.Equal(new[] { "Ride 2", "Ride 1" }, firstPage.Select(f => f.Name));
            var last = Assert.Single(secondPage);
            // The expected values follow from the two points: the duration is 600 − 0 = 600 s, the
            // ascent is 130 − 100 = 30, and the distance is the last point's 5000.
            Assert.Equal(("Ride 0", true, 2, 5000.0, TimeSpan.FromSeconds(600), 30.0), (last.Name, last.ActivityOwner, last.SportType, last.DistanceKm, last.Duration, last.PreviewAscElevation));
        }

        [Fact]
        public async Task CreatedFieldTestIsListedAndReadBack()
        {
            // The setting makes "fynn" a field tester, which IsFieldTester then reports after
            // login.
            await using var s = await ApiSession.StartAsync("--EVSATRA_FIELD_TESTERS=fynn");
            await s.RegisterAndLoginAsync("fynn");
            Assert.True(s.Auth.IsFieldTester());

            var id = await s.Client.CreateFieldTest(new FieldTestCreateDto { Name = "Trail", Manufacturer = "Acme", Model = "X1", ModelYear = 2024 });
            var types = await s.Client.GetComponentsListAsync();
            // This needs at least two component types, since it takes the one at index 1.
            var added = await s.Client.CreateComponentTest(new ComponentTestCreateDto { FieldTestId = id.Value, ComponentTypeId = types[1].Id, Manufacturer = "Forx", Model = "F2" });
            var list = await s.Client.GetFieldTestListAsync();
            var test = await s.Client.GetFieldTestAsync(id.Value);

            Assert.Contains(list, f => f.Id == id && !string.IsNullOrEmpty(f.EquipmentId));
            Assert.Equal(("Trail", "Acme", 2024), (test.Name, test.Manufacturer, test.ModelYear));
            // The read-back test holds one default component test for each component type, besides
            // the one added above.
            Assert.Equal(types.Count, test.ComponentTests.Count(c => c.IsDefault));
            var read = Assert.Single(test.ComponentTests, c => c.Id == added.Id);
            Assert.Contains(read.Technical, v => "Forx".Equals(v.Value));
        }
    }
}
