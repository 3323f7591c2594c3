/*
 * Exercises the terminal-side services against the StandIn backend: TerminalManagementService for
 * registration, configuration and the older booking and break calls; TerminalService for v2
 * bookings with its offline cache and resend timer; and the Ausweis services on both the
 * dependency-injected and the static repository stacks. Each test first fixes route answers with
 * StandIn.Put, then calls the service and checks both the result and the request the backend
 * logged. The static registration event, the static endpoint and the shared request log tie the
 * tests together, so they depend on running one at a time.
 */
#pragma warning disable CS0612 // the older terminal calls are marked obsolete
using System.Drawing;
using Newtonsoft.Json;
using ZenraRo.Zeiterfassung.Caching.Interfaces;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DependencyInjection.Modules.Terminal;
using ZeiterfassungSDK.DependencyInjection.Modules.User;
using ZeiterfassungSDK.DependencyInjection.Terminal;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.Repositories;

namespace ZeiterfassungSDK.Tests;

public class TerminalManagementTests
{
    [Fact]
    public async Task RegisterSignsInRaisesTheEventAndGetConfigSendsTheSerial()
    {
        // The static sign-in points Configuration.API_ENDPOINT at the StandIn URL before the
        // registration calls run.
        await StandIn.SignInStatic();
        Assert.Equal(StandIn.Url, Configuration.API_ENDPOINT);
        var (client, _, _) = await StandIn.SignInDi();
        var service = new TerminalManagementService(client);
        TerminalRegistrationDTO raised = null;
        EventHandler<TerminalRegistrationDTO> handler = (_, e) => raised = e;
        // OnDeviceRegistered is static, so the handler is removed in finally; otherwise it would
        // outlive this test and keep capturing registrations from other tests.
        TerminalManagementService.OnDeviceRegistered += handler;
        try
        {
            var wrong = new AuthenticateRequest { Username = "admin", Password = "falsch" };
            // Wrong credentials fail at the authenticate step and surface as
            // AccessViolationException carrying the fixed credentials message.
            Assert.Equal("Bitte Anmeldedaten prüfen.", (await Assert.ThrowsAsync<AccessViolationException>(() => service.RegisterAuthorizedTerminal(wrong))).Message);

            // A 403 from the register route itself also throws AccessViolationException, but with
            // a different message, and the event must stay unraised.
            StandIn.Put("api/Terminal/v2/register", "nein", 403, "text/plain");
            var refused = await Assert.ThrowsAsync<AccessViolationException>(() => service.RegisterAuthorizedTerminal(StandIn.SeedUser));
            Assert.NotEqual("Bitte Anmeldedaten prüfen.", refused.Message);
            Assert.Null(raised);

            // On success the returned DTO is the very instance handed to OnDeviceRegistered.
            StandIn.Put("api/Terminal/v2/register", new TerminalRegistrationDTO());
            var registered = await service.RegisterAuthorizedTerminal(StandIn.SeedUser);
            Assert.NotNull(registered);
            Assert.Same(registered, raised);
            // The last two logged requests show the order: authenticate with the given
            // credentials, then register with a bearer token.
            var sent = StandIn.Requests().TakeLast(2).ToList();
            Assert.Equal(new[] { "POST /auth/authenticate", "POST /api/Terminal/v2/register" }, sent.Select(x => $"{x.Method} {x.Route}"));
            Assert.Contains("admin123", sent[0].Body);
            // the stand-in only answers 200 to a token it issued
            Assert.StartsWith("Bearer ey", sent[1].Headers["Authorization"]);

            // Only serial T-1 has an answer fixed. GetConfig sends the serial as the seriennummer
            // query and gives null for T-2.
            StandIn.Put("api/Terminal/config?seriennummer=T-1", new TerminalConfiguration());
            Assert.NotNull(await service.GetConfig("T-1"));
            Assert.Equal("GET", StandIn.Last("api/Terminal/config?seriennummer=T-1").Method);
            Assert.Null(await service.GetConfig("T-2"));
        }
        finally
        {
            TerminalManagementService.OnDeviceRegistered -= handler;
        }
    }

    [Fact]
    public async Task OlderBookingCallsPostTheirBodies()
    {
        var (client, _, _) = await StandIn.SignInDi();
        // dead holds a valid token but points at a port with no listener, which drives the offline
        // branch of the booking call.
        var (dead, _, _) = await StandIn.SignInDi(StandIn.Unreachable);
        var service = new TerminalManagementService(client);
        const string route = "api/Terminal/buchen";

        // Both 201 and 200 count as success and return the server's DTO. The body is POSTed with
        // its Online flag intact.
        foreach (var status in new[] { 201, 200 })
        {
            StandIn.Put(route, new TerminalBuchenDTO { Online = true, Buchungsstatus = new Buchungsstatus { Meldung = $"Gebucht {status}" } }, status);
            Assert.Equal($"Gebucht {status}", (await service.CreateTerminalBuchung(new TerminalBuchenDTO { Online = true })).Buchungsstatus.Meldung);
            Assert.Equal(("POST", true), (StandIn.Last(route).Method, JsonConvert.DeserializeObject<TerminalBuchenDTO>(StandIn.Last(route).Body).Online));
        }
        // A 204 or a 404 with an empty body gives null rather than an exception.
        foreach (var status in new[] { 204, 404 })
        {
            StandIn.Put(route, "", status);
            Assert.Null(await service.CreateTerminalBuchung(new TerminalBuchenDTO()));
        }
        StandIn.Put(route, "nein", 403, "text/plain");
        await Assert.ThrowsAsync<AccessViolationException>(() => service.CreateTerminalBuchung(new TerminalBuchenDTO()));

        // When the server cannot be reached, the call returns the same instance, switched to
        // Online false with a yellow status colour and the offline storage message.
        var booking = new TerminalBuchenDTO { Online = true };
        Assert.Same(booking, await new TerminalManagementService(dead).CreateTerminalBuchung(booking));
        Assert.Equal((false, Color.Yellow.ToArgb(), "Offline Speicherung"), (booking.Online, booking.Buchungsstatus.Farbe, booking.Buchungsstatus.Meldung));

        StandIn.Put("api/Terminal/unterbrechung", new Buchungsstatus { Meldung = "Pause" });
        StandIn.Put("api/Terminal/StopUnterbrechungCustom", new Buchungsstatus { Meldung = "Pause 15" });
        Assert.Equal("Pause", (await service.TerminalUnterbrechung("T-1", "A-1")).Meldung);
        Assert.Equal("Pause 15", (await service.TerminalStopUnterbrechungCustom("T-1", "A-2", 15)).Meldung);
        // Both break calls POST a TerminalUnterbrechungDTO with serial and badge. The plain
        // interruption sends Dauer 0, while the custom stop sends the given 15.
        foreach (var (path, badge, dauer) in new[] { ("api/Terminal/unterbrechung", "A-1", 0), ("api/Terminal/StopUnterbrechungCustom", "A-2", 15) })
        {
            var sent = JsonConvert.DeserializeObject<TerminalUnterbrechungDTO>(StandIn.Last(path).Body);
            Assert.Equal(("POST", "T-1", badge, dauer), (StandIn.Last(path).Method, sent.Seriennummer, sent.Ausweisnummer, sent.Dauer));
        }
    }
}

public class TerminalOfflineCacheTests
{
    private const string Buchen = "api/Terminal/v2/buchen";

    /// <summary>
    /// Counts POSTs to the v2 booking route, case ignored, so a test can prove the timer resent
    /// exactly once.
    /// </summary>
    private static int Posts() => StandIn.Requests().Count(x => x.Method == "POST" && x.Route.Equals("/" + Buchen, StringComparison.OrdinalIgnoreCase));

    private static void AssertOffline(TerminalBuchenV2DTO booking) =>
        Assert.Equal((false, Color.Yellow.ToArgb(), "Offline Speicherung"), (booking.Online, booking.Buchungsstatus.Farbe, booking.Buchungsstatus.Meldung));

    [Fact]
    public async Task BookingWithTheServerAnswering()
    {
        var (client, _, _) = await StandIn.SignInDi();
        var cache = new CacheProcessingService();
        var service = new TerminalService(client, cache);
        // Offline processing is stopped right after construction, before any assertion. The one
        // seeded booking is what the open count of 1 later reports.
        service.StopOfflineVerabeitung();
        cache.AddToCache(new TerminalBuchenV2DTO());
        var events = new List<OfflineModeStateChangedEventArgs>();
        service.OnOfflineModeChanged += (_, e) => events.Add(e);

        // The sync call is wrapped in Task.Run so both paths fit one delegate type and go through
        // the same status checks.
        var posts = new Func<TerminalBuchenV2DTO, Task<TerminalBuchenV2DTO>>[] { service.PostTerminalBuchungV2Async, b => Task.Run(() => service.PostTerminalBuchungV2(b)) };
        foreach (var post in posts)
        {
            // Both paths share one status mapping: 200 returns the server DTO, 403 throws
            // AccessViolationException, 400 throws NotImplementedException and 404 returns null.
            StandIn.Put(Buchen, new TerminalBuchenV2DTO { Buchungsstatus = new Buchungsstatus { Meldung = "Gebucht", Erfolgreich = true } });
            Assert.Equal("Gebucht", (await post(new TerminalBuchenV2DTO { Online = true })).Buchungsstatus.Meldung);
            Assert.True(JsonConvert.DeserializeObject<TerminalBuchenV2DTO>(StandIn.Last(Buchen).Body).Online);

            StandIn.Put(Buchen, "nein", 403, "text/plain");
            await Assert.ThrowsAsync<AccessViolationException>(() => post(new TerminalBuchenV2DTO()));
            StandIn.Put(Buchen, "nein", 400, "text/plain");
            await Assert.ThrowsAsync<NotImplementedException>(() => post(new TerminalBuchenV2DTO()));
            StandIn.Put(Buchen, "", 404);
            Assert.Null(await post(new TerminalBuchenV2DTO()));
        }
        // only the async call reports the mode, with the cached bookings still open
        Assert.Equal((true, 1), (events.Single().IsOnline, events.Single().OpenBookingCount));
        // None of the answered calls, refused ones included, adds to the queue, so only the seeded
        // booking remains.
        Assert.Equal(1, cache.GetQueue());
    }

    [Fact]
    public async Task UnreachableServerCachesTheBookingAndTheConfig()
    {
        var (client, _, _) = await StandIn.SignInDi();
        var (dead, _, _) = await StandIn.SignInDi(StandIn.Unreachable);
        var cache = new CacheProcessingService();
        var online = new TerminalService(client, cache);
        // Both services share one cache, so the config fetched by the online service is what the
        // offline one falls back on.
        var offline = new TerminalService(dead, cache);
        online.StopOfflineVerabeitung();
        offline.StopOfflineVerabeitung();

        // The v2 config answer is a list, fetched by GET with the serial in the query.
        StandIn.Put("api/Terminal/v2/config?seriennummer=T-7", new[] { new TerminalConfigurationV2 { Seriennummer = "T-7" } });
        Assert.Equal("T-7", (await online.GetConfig("T-7")).Single().Seriennummer);
        Assert.Equal("GET", StandIn.Last("api/Terminal/v2/config?seriennummer=T-7").Method);
        Assert.Equal("T-7", (await offline.GetConfig("T-7")).Single().Seriennummer);

        var events = new List<OfflineModeStateChangedEventArgs>();
        offline.OnOfflineModeChanged += (_, e) => events.Add(e);
        var booking = new TerminalBuchenV2DTO { Online = true };
        // An unreachable server makes the call return the same instance, marked offline, and puts
        // it in the queue.
        Assert.Same(booking, await offline.PostTerminalBuchungV2Async(booking));
        AssertOffline(booking);
        Assert.Equal(1, cache.GetQueue());
        // a cached booking that fails again is not cached a second time
        await offline.PostTerminalBuchungV2Async(booking);
        Assert.Equal(1, cache.GetQueue());
        // Each async post raises one event, reporting offline with one open booking.
        Assert.Equal(new[] { (false, 1), (false, 1) }, events.Select(e => (e.IsOnline, e.OpenBookingCount)));

        // The sync call caches as well, so the queue grows to 2; clearcache then empties the
        // shared cache.
        AssertOffline(offline.PostTerminalBuchungV2(new TerminalBuchenV2DTO { Online = true }));
        Assert.Equal(2, cache.GetQueue());
        offline.clearcache();
        Assert.Equal(0, cache.GetQueue());
    }

    [Fact]
    public async Task TimerResendsTheCachedBookingOnceTheServerAnswers()
    {
        var (client, _, _) = await StandIn.SignInDi();
        var (dead, _, _) = await StandIn.SignInDi(StandIn.Unreachable);
        var cache = new CacheProcessingService();
        var offline = new TerminalService(dead, cache);
        TerminalService online = null;
        try
        {
            // Posting through the dead client queues one booking. Its service is then stopped, and
            // its event counter must stay 0.
            var booking = await offline.PostTerminalBuchungV2Async(new TerminalBuchenV2DTO { Online = true });
            var offlineEvents = 0;
            offline.OnOfflineModeChanged += (_, _) => offlineEvents++;
            offline.StopOfflineVerabeitung();

            StandIn.Put(Buchen, new TerminalBuchenV2DTO { Buchungsstatus = new Buchungsstatus { Meldung = "Nachgebucht" } });
            var before = Posts();
            online = new TerminalService(client, cache);
            var events = new List<OfflineModeStateChangedEventArgs>();
            online.OnOfflineModeChanged += (_, e) => events.Add(e);
            // Offline processing is restarted only after the handler is attached, so the event of
            // the resend tick is caught.
            online.StopOfflineVerabeitung();
            online.StartOfflineVerabeitung();

            // Polls up to 100 times 250 ms, 25 seconds at most, for the first saved response. The
            // extra 500 ms lets that tick finish dequeuing and raising its event.
            for (var i = 0; i < 100 && cache.Responses.Count == 0; i++)
                await Task.Delay(250);
            await Task.Delay(500);

            // The resend writes the server's status into the queued instance itself and records it
            // with OK. Exactly one POST went out, and it carried Online false from the offline
            // marking.
            Assert.Equal((booking, "OK"), cache.Responses.Single());
            Assert.Equal("Nachgebucht", booking.Buchungsstatus.Meldung);
            Assert.Equal(0, cache.GetQueue());
            Assert.Equal(before + 1, Posts());
            Assert.False(JsonConvert.DeserializeObject<TerminalBuchenV2DTO>(StandIn.Last(Buchen).Body).Online);
            Assert.Equal((true, 0), (events.Single().IsOnline, events.Single().OpenBookingCount));
            // the stopped service did not tick
            Assert.Equal(0, offlineEvents);

            // a resend the server refuses gets the refusal saved as its answer, and the timer goes on
            StandIn.Put(Buchen, "nein", 403, "text/plain");
            // A booking added straight to the cache is picked up by the running timer; the wait
            // ends once a second response is saved.
            var refused = new TerminalBuchenV2DTO { Online = false };
            cache.AddToCache(refused);
            for (var i = 0; i < 100 && cache.Responses.Count == 1; i++)
                await Task.Delay(250);
            Assert.Equal((refused, "Resource not Accessable"), cache.Responses.Last());
            // The refused booking is not queued again.
            Assert.Equal(0, cache.GetQueue());
        }
        finally
        {
            // Both timers are stopped so they cannot post or raise events during later tests.
            offline.StopOfflineVerabeitung();
            online?.StopOfflineVerabeitung();
        }
    }
}

public class TerminalBadgeTests
{
    [Fact]
    public async Task BadgesByMitarbeiterAndCheckOnBothStacks()
    {
        await StandIn.SignInStatic();
        var (client, _, config) = await StandIn.SignInDi();
        var service = new AusweisService(client, config);
        // A null employee id returns null without any request, as the unchanged log count shows.
        var count = StandIn.Requests().Count;
        Assert.Null(await service.GetAllByMitarbeiter(null));
        Assert.Equal(count, StandIn.Requests().Count);

        // The DI service and the static AusweisRepository give the same answer for the same route.
        // The static one relies on the endpoint set by SignInStatic.
        StandIn.Put("api/Ausweis/ByMitarbeiter/1", new[] { new Ausweis { AusweisID = 3 } });
        Assert.Equal(3, (await service.GetAllByMitarbeiter(1)).Single().AusweisID);
        Assert.Equal("GET", StandIn.Last("api/Ausweis/ByMitarbeiter/1").Method);
        Assert.Equal(3, (await AusweisRepository.Instance.GetAllByMitarbeiter(1)).Single().AusweisID);

        StandIn.Put("api/Ausweis/check?ausweisnummer=A-1", new AusweisCheckDTO());
        Assert.NotNull(await service.GetAusweisCheckAsync("A-1"));
        // A badge without a fixed answer gives null on both stacks, after a GET with the badge as
        // the ausweisnummer query.
        Assert.Null(await service.GetAusweisCheckAsync("A-2"));
        Assert.Equal("GET", StandIn.Last("api/Ausweis/check?ausweisnummer=A-2").Method);
        Assert.NotNull(await AusweisRepository.Instance.GetAusweisCheckAsync("A-1"));
        Assert.Null(await AusweisRepository.Instance.GetAusweisCheckAsync("A-2"));
        Assert.Equal("GET", StandIn.Last("api/Ausweis/check?ausweisnummer=A-2").Method);
    }

    [Fact]
    public async Task BadgeAvailabilityPostsBadgeInQueryAndAvailabilityInBody()
    {
        await StandIn.SignInStatic();
        var (client, _, _) = await StandIn.SignInDi();
        var service = new AusweisVerfuegbarService(client);

        // No answer is fixed for these routes, yet the returned objects carry the IDs that were
        // sent. The badge travels in the query and the DTO in the body.
        Assert.Equal(4, service.PostAusweiseVerfuegbar(new AusweiseVerfuegbar { AusweiseVerfuegbarID = 4 }, "A-1").AusweiseVerfuegbarID);
        Assert.Equal(5, (await service.PostAusweiseVerfuegbarAsync(new AusweiseVerfuegbar { AusweiseVerfuegbarID = 5 }, "A-2")).AusweiseVerfuegbarID);
        foreach (var (badge, id) in new[] { ("A-1", 4), ("A-2", 5) })
        {
            var sent = StandIn.Last($"api/AusweiseVerfuegbar/terminal?ausweis={badge}");
            Assert.Equal(("POST", id), (sent.Method, JsonConvert.DeserializeObject<AusweiseVerfuegbar>(sent.Body).AusweiseVerfuegbarID));
        }

        // A 400 whose body is a JSON string becomes AccessViolationException with the unquoted
        // text as its message, on the async and the sync path alike.
        StandIn.Put("api/AusweiseVerfuegbar/terminal?ausweis=A-9", "\"Ausweis gesperrt\"", 400);
        var refused = await Assert.ThrowsAsync<AccessViolationException>(() => service.PostAusweiseVerfuegbarAsync(new AusweiseVerfuegbar(), "A-9"));
        Assert.Equal("Ausweis gesperrt", refused.Message);
        Assert.Throws<AccessViolationException>(() => service.PostAusweiseVerfuegbar(new AusweiseVerfuegbar(), "A-9"));

        var repo = AusweiseVerfuegbarRepository.Instance;
        // Create, GetSingle and Delete round-trip through the backend: once Delete succeeds,
        // GetSingle on the same id gives null.
        var created = await repo.Create(new AusweiseVerfuegbar());
        Assert.Equal("POST", StandIn.Last("api/AusweiseVerfuegbar").Method);
        Assert.Equal(created.AusweiseVerfuegbarID, (await repo.GetSingle(created.AusweiseVerfuegbarID)).AusweiseVerfuegbarID);
        Assert.True(await repo.Delete(created.AusweiseVerfuegbarID));
        Assert.Null(await repo.GetSingle(created.AusweiseVerfuegbarID));
    }
}
