/*
 * Tests the SDK's two client stacks against StandIn, whose answers a test fixes with Put and whose
 * received requests it reads back through Last and Requests. StaticStackTests go through singleton
 * repositories and the static AuthenticationHelper and RequestHandler, so the token, event
 * subscriptions, ApiKey and Ausweis are shared by every test in the process, and tests that change
 * them undo it in finally blocks. DiStackTests build AuthenticatedRestClient over an
 * AuthenticationStateService and cover generic CRUD and a failed login. Tests that need a session
 * call StandIn.SignInStatic or SignInDi before any repository or service call.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using RestSharp;
using ZeiterfassungSDK.Authentication;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.DependencyInjection;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.DependencyInjection.Modules.Abteilungs;
using ZeiterfassungSDK.DependencyInjection.Modules.User;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Repositories;

namespace ZeiterfassungSDK.Tests;

public class StaticStackTests
{
    /// <summary>
    /// Builds a JWT holding only a sub claim and the given expiry, so a test can plant a token that
    /// is expired by date or that the sign-in never issued.
    /// </summary>
    private static string Token(DateTime expires) =>
        new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(claims: new[] { new System.Security.Claims.Claim("sub", "admin") }, expires: expires));

    [Fact]
    public async Task SignInThenRepositoryRoundTripAndArchive()
    {
        await StandIn.SignInStatic();
        var repo = BuchungsgrundRepository.Instance;

        // Create must come back with an id above zero; that same id then drives GetSingle, Modify
        // and Delete.
        var created = await repo.Create(new Buchungsgrund());
        Assert.True(created.BuchungsgrundID > 0);
        Assert.Equal(created.BuchungsgrundID, (await repo.GetSingle(created.BuchungsgrundID)).BuchungsgrundID);
        Assert.NotNull(await repo.Modify(created.BuchungsgrundID, created));
        // Last on the id route is the Modify call here, so this proves Modify goes out as PUT.
        Assert.Equal("PUT", StandIn.Last($"api/Buchungsgrund/{created.BuchungsgrundID}").Method);
        Assert.Contains(await repo.GetAll(), x => x.BuchungsgrundID == created.BuchungsgrundID);
        Assert.True(await repo.Delete(created.BuchungsgrundID));
        // After Delete, GetSingle yields null rather than throwing.
        Assert.Null(await repo.GetSingle(created.BuchungsgrundID));
        // By now Last on the id route is the GetSingle call just before, so this checks that reads
        // also carry the bearer token.
        Assert.StartsWith("Bearer ey", StandIn.Last($"api/Buchungsgrund/{created.BuchungsgrundID}").Headers["Authorization"]);

        // The Archive answer is fixed first, so AuftragID 12 in the result must come from that
        // answer, sent by PUT.
        StandIn.Put("api/Auftrag/archive/12", new Auftrag { AuftragID = 12 });
        Assert.Equal(12, (await AuftragRepository.Instance.Archive(12)).AuftragID);
        Assert.Equal("PUT", StandIn.Last("api/Auftrag/archive/12").Method);
    }

    [Fact]
    public async Task WrongPasswordFails()
    {
        // No sign-in here; only the endpoint points at StandIn, and a refused password gives null
        // from Authenticate instead of an exception.
        Configuration.API_ENDPOINT = StandIn.Url;
        Assert.Null(await AuthenticationService.Instance.Authenticate(new AuthenticateRequest { Username = "admin", Password = "falsch" }));
    }

    [Fact]
    public async Task ExpiredTokenIsRefreshedBeforeTheRequest()
    {
        await StandIn.SignInStatic();
        // Only the access token is swapped for one that expired five minutes ago; the refresh
        // token from sign-in stays, and the date check now reports false.
        AuthenticationHelper.JWTToken.JwtToken = Token(DateTime.UtcNow.AddMinutes(-5));
        Assert.False(LoginHelper.IsRefreshTokenValidByDate());

        Assert.NotNull(await BuchungsgrundRepository.Instance.Create(new Buchungsgrund()));
        Assert.True(LoginHelper.IsRefreshTokenValidByDate());
        // The refresh must happen before the Create, so the last two requests are the
        // refresh-token call and then the create carrying the new token.
        var sent = StandIn.Requests().TakeLast(2).ToList();
        Assert.Equal("/auth/refresh-token", sent[0].Route);
        Assert.Equal($"Bearer {AuthenticationHelper.JWTToken.JwtToken}", sent[1].Headers["Authorization"]);
    }

    [Fact]
    public async Task RefusedTokenIsRefreshedAndTheRequestSentAgain()
    {
        await StandIn.SignInStatic();
        // Valid by date for an hour, so the client sends it unchanged, but the server does not
        // know it.
        var unknown = Token(DateTime.UtcNow.AddHours(1));
        AuthenticationHelper.JWTToken.JwtToken = unknown;

        Assert.NotNull(await BuchungsgrundRepository.Instance.Create(new Buchungsgrund()));
        var sent = StandIn.Requests().TakeLast(3).ToList();
        // Refused first call, then a refresh, then the same call again: three requests in exactly
        // this order.
        Assert.Equal(new[] { "/api/Buchungsgrund", "/auth/refresh-token", "/api/Buchungsgrund" }, sent.Select(x => x.Route));
        Assert.Equal($"Bearer {unknown}", sent[0].Headers["Authorization"]);
        Assert.NotEqual($"Bearer {unknown}", sent[2].Headers["Authorization"]);
    }

    [Fact]
    public async Task RefusedRefreshRaisesTheAuthenticationMask()
    {
        await StandIn.SignInStatic();
        // Both tokens are unusable, so the refresh fails as well; GetAll then returns null and
        // AuthenticationMaskRequested fires at least once.
        AuthenticationHelper.JWTToken = new AuthenticateResponse { JwtToken = Token(DateTime.UtcNow.AddMinutes(-5)), RefreshToken = "unbekannt" };
        int raised = 0;
        EventHandler handler = (_, _) => raised++;
        AuthenticationHelper.Instance.AuthenticationMaskRequested += handler;
        try
        {
            Assert.Null(await BuchungsgrundRepository.Instance.GetAll());
            Assert.True(raised > 0);
        }
        finally
        {
            // The event lives on a shared singleton, so the handler must be removed or it would
            // count raises from other tests.
            AuthenticationHelper.Instance.AuthenticationMaskRequested -= handler;
        }
    }

    [Fact]
    public async Task ErrorAnswersRaiseRestException()
    {
        await StandIn.SignInStatic();
        var seen = new List<RestExceptionEventArgs>();
        // Method group conversion: each RestException appends its event args to seen.
        RestExceptionEventHandler handler = seen.Add;
        RequestHandler.RestException += handler;
        try
        {
            foreach (var status in new[] { 400, 403, 500 })
            {
                // For each status (400, 403, 500) a text/plain body is fixed; GetCurrent returns
                // null and the latest event must carry that status and that body.
                StandIn.Put("api/Auftrag/current", $"Fehler {status}", status, "text/plain");
                Assert.Null(await AuftragRepository.Instance.GetCurrent());
                Assert.Equal(((HttpStatusCode)status, $"Fehler {status}"), (seen.Last().HttpStatusCode, seen.Last().Content));
            }
        }
        finally
        {
            RequestHandler.RestException -= handler;
        }
    }

    [Fact]
    public async Task LaterRequestReplacesTheQueuedOneForTheSameResource()
    {
        await StandIn.SignInStatic();
        StandIn.Put("api/Auftrag/current", "[]");
        // Built with true as its second argument, for a different route than the two current
        // requests.
        var skippable = new RestObject(new RestRequest(Configuration.API_ROUTE + "Auftrag/dto/2024-1-1"), true);
        var first = new RestObject(new RestRequest(Configuration.API_ROUTE + "Auftrag/current"));
        var second = new RestObject(new RestRequest(Configuration.API_ROUTE + "Auftrag/current"));
        RequestHandler.SendRequest(skippable);
        RequestHandler.SendRequest(first);
        RequestHandler.SendRequest(second);
        // Polls until the last queued request is done.
        while (!second.Processed)
            await Task.Delay(10);

        // All three end up processed, but only second gets a response: first, for the same route,
        // ends without one, and so does the object built with true.
        Assert.True(skippable.Processed && first.Processed);
        Assert.Null(skippable.RestResponse);
        Assert.Null(first.RestResponse);
        Assert.Equal("[]", second.RestResponse.Content);
    }

    [Fact]
    public async Task ApiKeyRequestsCarryKeyAndCodeWithoutSignIn()
    {
        // API-key mode: no JWT at all, only ApiKey and Ausweis.
        Configuration.API_ENDPOINT = StandIn.Url;
        AuthenticationHelper.JWTToken = null;
        RequestHandler.ApiKey = "terminal-key";
        RequestHandler.Ausweis = "4711";
        try
        {
            Assert.NotNull(await BuchungsgrundRepository.Instance.Create(new Buchungsgrund()));
            var sent = StandIn.Last("api/Buchungsgrund");
            // The key goes out as an ApiKey header and Ausweis as a Code header, with no
            // Authorization header.
            Assert.Equal(("terminal-key", "4711"), (sent.Headers["ApiKey"], sent.Headers["Code"]));
            Assert.False(sent.Headers.ContainsKey("Authorization"));

            RequestHandler.ApiKey = "falsch";
            // A key the server refuses makes Create return null.
            Assert.Null(await BuchungsgrundRepository.Instance.Create(new Buchungsgrund()));
        }
        finally
        {
            // Both are static, so they are cleared again or later tests would send them too.
            RequestHandler.ApiKey = null;
            RequestHandler.Ausweis = null;
        }
    }

    [Fact]
    public async Task RequestFinishedIsRaisedAfterACall()
    {
        await StandIn.SignInStatic();
        int finished = 0;
        // RequestFinished handlers take no arguments.
        RequestFinishedEventHandler handler = () => finished++;
        RequestHandler.RequestFinished += handler;
        try
        {
            await BuchungsgrundRepository.Instance.GetAll();
            Assert.True(finished > 0);
        }
        finally
        {
            RequestHandler.RequestFinished -= handler;
        }
    }
}

public class DiStackTests
{
    [Fact]
    public async Task SignInThenGenericCrud()
    {
        // SignInDi hands back client, state and config; MitarbeiterID 1 in the session comes from
        // the sign-in answer.
        var (client, state, _) = await StandIn.SignInDi();
        Assert.Equal(1, state.Session.MitarbeiterID);
        var service = new AbteilungsService(client);

        var created = await service.CreateAsync(new Abteilung());
        Assert.True(created.AbteilungID > 0);
        Assert.Equal(created.AbteilungID, (await service.GetAsync(created.AbteilungID)).AbteilungID);
        // DI services take the entity first and the id second, the reverse of the static
        // repositories.
        Assert.NotNull(await service.ModifyAsync(created, created.AbteilungID));
        Assert.Contains(await service.GetAllAsync(), x => x.AbteilungID == created.AbteilungID);
        Assert.True(await service.DeleteAsync(created, created.AbteilungID));
        Assert.Null(await service.GetAsync(created.AbteilungID));
        // Last on the id route is the GetAsync after delete, showing the DI client adds the
        // session token to reads.
        Assert.Equal($"Bearer {state.Session.JwtToken}", StandIn.Last($"api/Abteilung/{created.AbteilungID}").Headers["Authorization"]);

        await new PersonalzeitService(client).GetAllAsync();
        Assert.Equal("GET", StandIn.Last("api/Personalzeit").Method);
    }

    [Fact]
    public async Task FailedSignInLeavesNoSessionAndCallsAreRefused()
    {
        // Built by hand instead of through SignInDi, so nothing has signed in.
        var config = new BaseUriConfiguration { BaseUri = StandIn.Url };
        var state = new AuthenticationStateService(config);
        // A refused login returns false and leaves IsAuthenticated false and Session null.
        Assert.False(await state.LoginAsync(new AuthenticateRequest { Username = "admin", Password = "falsch" }));
        Assert.False(state.IsAuthenticated);
        Assert.Null(state.Session);

        // Without a session the client still sends the request, but its Authorization header holds
        // only the word Bearer, and the service returns null.
        Assert.Null(await new BuchungsgrundService(new AuthenticatedRestClient(config, state)).GetAllAsync());
        Assert.Equal("Bearer", StandIn.Last("api/Buchungsgrund").Headers["Authorization"].Trim());
    }
}
