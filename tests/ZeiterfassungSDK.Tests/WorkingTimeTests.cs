/*
 * Tests the working-time side of the SDK against the StandIn backend. WorkingTimeHarness builds a
 * PersonalzeitLogic over services sharing one signed-in client and waits out the status check its
 * constructor starts; Views checks plain GET views. The tests cover clocking in and out with the
 * funktion header each path sends; creating, changing, deleting and resetting own records;
 * grouping days by ISO week with absences; the cached week overview; breaks and daily totals; and
 * the static repositories. Each step fixes route answers, calls the code, then reads the request
 * log. Answers fixed earlier stay in force until put again, and later steps rely on that.
 */
using System.Globalization;
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using ZeiterfassungSDK.DependencyInjection;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.DependencyInjection.Logic;
using ZeiterfassungSDK.DependencyInjection.Modules.Fehlzeits;
using ZeiterfassungSDK.DependencyInjection.Modules.User;
using ZeiterfassungSDK.DependencyInjection.Modules.Verwaltung;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.DTOs.Blazor;
using ZeiterfassungSDK.DTOs.Personalzeituebersicht;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Repositories;
using static ZeiterfassungSDK.Tests.WorkingTimeHarness;

namespace ZeiterfassungSDK.Tests;

public static class WorkingTimeHarness
{
    /// <summary>
    /// Routes built from Day show month and day unpadded, except the timeline route, which pads
    /// them.
    /// </summary>
    public static readonly DateTime Day = new(2025, 3, 5);

    public static Personalzeit Sent(StandIn.Logged x) => JsonConvert.DeserializeObject<Personalzeit>(x.Body);

    /// <summary>
    /// Counts every logged request to the offen route, exact case, to detect the status check the
    /// constructor sends.
    /// </summary>
    private static int Offen() => StandIn.Requests().Count(x => x.Route == "/api/Personalzeit/offen");

    /// <summary>A PersonalzeitLogic whose status check from the constructor has come back.</summary>
    public static async Task<(PersonalzeitLogic Logic, CacheLogic Cache, BaseUriConfiguration Config)> Logic(object offen, bool signedIn = true, string baseUri = null)
    {
        // A null offen keeps whatever answer the route already had, while the string "null"
        // answers with no open record.
        if (offen != null)
            StandIn.Put("api/Personalzeit/offen", offen);
        var (client, state, config) = await StandIn.SignInDi(baseUri);
        // Without sign-in, the client gets a fresh state that never logged in but shares the same
        // config.
        if (!signedIn)
            client = new AuthenticatedRestClient(config, state = new AuthenticationStateService(config));
        var cache = new CacheLogic();
        // The constructor starts a status check on its own, so the harness waits until that offen
        // request shows in the log before the test goes on. With a custom baseUri no request
        // reaches the log, so the wait is skipped. The explicit check afterwards settles the state
        // in either case.
        int before = Offen();
        var logic = new PersonalzeitLogic(new FehlzeitService(client), config, cache, new BuchungsgrundService(client), new PersonalzeitService(client), new MitarbeiterService(client, config), state);
        while (baseUri == null && Offen() == before)
            await Task.Delay(10);
        await logic.CheckPersonalzeitStatus();
        return (logic, cache, config);
    }

    /// <summary>Each call gets its route answered and must GET that route and hand back the answer.</summary>
    public static async Task Views(params (string Route, string Answer, Func<Task<object>> Call)[] views)
    {
        // Each view gets its answer fixed right before its call, so a route listed twice is simply
        // answered twice.
        foreach (var (route, answer, call) in views)
        {
            StandIn.Put(route, answer);
            Assert.NotNull(await call());
            Assert.Equal("GET", StandIn.Last(route).Method);
        }
    }
}

public class WorkingTimeLogicTests
{
    [Fact]
    public async Task ClockInAndOut()
    {
        // With no open record, the cache reports IsActive as false rather than null, and the open
        // duration is zero.
        var (logic, cache, _) = await Logic("null");
        Assert.False(cache.IsActive);
        Assert.Equal(TimeSpan.Zero, logic.CurrentOffenePzeDauer);

        // Start with a reason and a remark POSTs funktion 0. The body carries employee 1 and
        // device 1 rather than values from the caller.
        await logic.Start(new Buchungsgrund { BuchungsgrundID = 3 }, bemerkung: "live");
        var sent = StandIn.Last("api/Personalzeit");
        var body = Sent(sent);
        Assert.Equal(("POST", "0", 1, (int?)3, 1, "live"), (sent.Method, sent.Headers["funktion"], body.MitarbeiterID, body.BuchungsgrundID, body.DeviceID, body.Bemerkung));
        // The cache now holds the record with the id the server assigned.
        Assert.True(cache.IsActive == true && cache.ActivePze.PersonalzeitID > 0);
        Assert.InRange(logic.CurrentOffenePzeDauer, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        // A second Start while a record is open sends nothing.
        int count = StandIn.Requests().Count;
        await logic.Start();
        Assert.Equal(count, StandIn.Requests().Count);

        // Passing null leaves offen answering null, so this second logic also starts with nothing
        // open.
        var (manual, manualCache, _) = await Logic(null);
        var at = DateTime.Now.AddHours(-2);
        // A given start time switches the header to funktion 2 and is sent unchanged, so the open
        // duration counts from two hours ago.
        await manual.Start(startUm: at);
        sent = StandIn.Last("api/Personalzeit");
        Assert.Equal(("2", at), (sent.Headers["funktion"], Sent(sent).Start));
        Assert.InRange(manual.CurrentOffenePzeDauer, TimeSpan.FromHours(2), TimeSpan.FromHours(2.1));

        var open = manualCache.ActivePze;
        // Once offen returns the other logic's record, the status check adopts that record into
        // this cache.
        StandIn.Put("api/Personalzeit/offen", new PersonalzeitOffenDTO { Personalzeit = open });
        var (pze, ok) = await logic.CheckPersonalzeitStatus();
        Assert.Equal((open.PersonalzeitID, true, true, open.PersonalzeitID), (pze.PersonalzeitID, ok, cache.IsActive, cache.ActivePze.PersonalzeitID));

        // Stop ends with a PUT to the open record's id, carrying funktion 1 and an end near now.
        // Status GETs precede it in the log, and Stop clears the cache.
        await logic.Stop();
        var stop = StandIn.Requests().TakeLast(3).ToList();
        Assert.Equal(new[] { "GET /api/Personalzeit/offen", "GET /api/Personalzeit/offen", $"PUT /api/Personalzeit/{open.PersonalzeitID}" }, stop.Select(x => $"{x.Method} {x.Route}"), StringComparer.OrdinalIgnoreCase);
        Assert.Equal("1", stop[2].Headers["funktion"]);
        Assert.InRange(Sent(stop[2]).Ende.Value, DateTime.Now.AddMinutes(-1), DateTime.Now);
        Assert.True(cache.IsActive == false && cache.ActivePze == null);
        var end = DateTime.Now.AddMinutes(-5);
        // offen still answers with the same record, so this Stop again targets its id, now with
        // funktion 3, the given end and reason 4.
        await logic.Stop(new Buchungsgrund { BuchungsgrundID = 4 }, end);
        sent = StandIn.Last($"api/Personalzeit/{open.PersonalzeitID}");
        Assert.Equal(("3", end, (int?)4), (sent.Headers["funktion"], Sent(sent).Ende.Value, Sent(sent).BuchungsgrundID));

        // A JSON null from offen yields no record, success true and an inactive cache.
        StandIn.Put("api/Personalzeit/offen", "null");
        Assert.Equal((null, true), await logic.CheckPersonalzeitStatus());
        Assert.False(cache.IsActive);

        // An unreachable server yields success false and leaves IsActive null, so the state stays
        // undetermined.
        var (offline, offlineCache, _) = await Logic(null, baseUri: StandIn.Unreachable);
        Assert.Equal((null, false), await offline.CheckPersonalzeitStatus());
        Assert.Null(offlineCache.IsActive);

        // Without sign-in, neither Start nor Stop sends a request.
        var (anonymous, _, _) = await Logic(null, signedIn: false);
        count = StandIn.Requests().Count;
        await anonymous.Start();
        await anonymous.Stop();
        Assert.Equal(count, StandIn.Requests().Count);
    }

    [Fact]
    public async Task OwnRecords()
    {
        var (logic, cache, config) = await Logic("null");
        var today = DateTime.Today;
        // Device App shows up as DeviceID 2 in the bodies below, where the default config earlier
        // gave 1.
        config.Device = DeviceType.App;
        // CreatePersonalzeit POSTs funktion 4 and replaces the given employee 99 with the
        // signed-in 1.
        var created = await logic.CreatePersonalzeit(new Personalzeit { MitarbeiterID = 99, Start = today.AddHours(7) });
        var sent = StandIn.Last("api/Personalzeit");
        Assert.Equal(("POST", "4", 1, 2), (sent.Method, sent.Headers["funktion"], Sent(sent).MitarbeiterID, Sent(sent).DeviceID));
        Assert.True(created.PersonalzeitID > 0);

        created.MitarbeiterID = 99;
        created.Bemerkung = "geändert";
        // Modify replaces the employee the same way and PUTs to the record's id.
        var modified = await logic.ModifyPersonalzeit(created);
        sent = StandIn.Last($"api/Personalzeit/{created.PersonalzeitID}");
        Assert.Equal(("PUT", 1, 2, "geändert"), (sent.Method, Sent(sent).MitarbeiterID, Sent(sent).DeviceID, modified.Bemerkung));
        Assert.True(await logic.RemovePersonalzeit(created));
        Assert.Equal("DELETE", StandIn.Last($"api/Personalzeit/{created.PersonalzeitID}").Method);

        // now is formatted by ToZeiterfassungString, the same form the date routes below are built
        // with.
        var now = DateTime.Now.ToZeiterfassungString();
        var byDatum = $"api/Personalzeit/ByDatum/1/{now}";
        StandIn.Put(byDatum, new[] { new Personalzeit { PersonalzeitID = 501 }, new Personalzeit { PersonalzeitID = 502 } });
        int before = StandIn.Requests().Count;
        // ResetPZE reads today's records for employee 1 and then DELETEs each returned id, in the
        // order the server listed them.
        await logic.ResetPZE();
        Assert.Equal(new[] { $"GET /{byDatum}", "DELETE /api/Personalzeit/501", "DELETE /api/Personalzeit/502" }, StandIn.Requests().Skip(before).Select(x => $"{x.Method} {x.Route}"));

        StandIn.Put($"api/Personalzeit/view/Personalzeit/ByDate/{now}", "[{},{}]");
        Assert.Equal(2, (await logic.GetPersonalzeitsAsync()).Count);

        // newest first, with a day between without bookings and an absence on it
        Personalzeit Booked(DateTime d, double from, double to) => new() { Start = d.AddHours(from), GewertetStart = d.AddHours(from), GewertetEnde = d.AddHours(to) };
        // The bookings are today 8 to 12 (4 h) and three days ago 9 to 10.5 (1.5 h). The absence
        // route covers the last 70 days up to now.
        StandIn.Put("api/Personalzeit/ByMitarbeiter", new[] { Booked(today, 8, 12), Booked(today.AddDays(-3), 9, 10.5) });
        StandIn.Put($"api/Fehlzeit/{DateTime.Now.AddDays(-70).ToZeiterfassungString()}/{now}", new[] { new Fehlzeit { FehlzeitID = 9, Datum = today.AddDays(-2) } });
        // The days come back oldest first, with the two empty days filled in: hours 1.5, 0, 0, 4,
        // and the absence on the second day. DailyTotalPZEDauer is today's 4 h.
        var days = await logic.GetKWGroupablePersonalzeitDays();
        Assert.Equal(Enumerable.Range(-3, 4).Select(i => today.AddDays(i)), days.Select(x => x.Date));
        Assert.Equal(new[] { 1.5, 0, 0, 4 }, days.Select(x => x.ArbeitszeitDaily.TotalHours));
        Assert.Equal(new[] { 0, 1, 0, 0 }, days.Select(x => x.DailyFehlzeits.Count));
        Assert.Equal(TimeSpan.FromHours(4), logic.DailyTotalPZEDauer);
        // GroupKey packs ISO year and week as (year + 10000) * 100 + week, and WeeklyPZEsum holds
        // the summed hours per key.
        Assert.Equal((ISOWeek.GetYear(today) + 10000) * 100 + ISOWeek.GetWeekOfYear(today), days[3].GroupKey);
        Assert.Equal(days.GroupBy(x => x.GroupKey).ToDictionary(g => g.Key, g => TimeSpan.FromHours(g.Sum(x => x.ArbeitszeitDaily.TotalHours))), cache.WeeklyPZEsum);

        // the days around New Year are one week, week 1 of 2025, also when the absences fail;
        // no bookings give no days
        StandIn.Put("api/Personalzeit/ByMitarbeiter", new[] { Booked(new DateTime(2024, 12, 30), 8, 9), Booked(new DateTime(2025, 1, 2), 8, 10) });
        // A 500 from the absence route leaves every day without absences but does not stop the
        // grouping.
        StandIn.Put($"api/Fehlzeit/{DateTime.Now.AddDays(-70).ToZeiterfassungString()}/{now}", "", 500);
        days = await logic.GetKWGroupablePersonalzeitDays();
        // The four days from the Monday to the Thursday of ISO week 1 share one key, 12025 * 100 +
        // 1 = 1202501, and one weekly sum of 1 h + 2 h = 3 h.
        Assert.Equal(new[] { 1202501, 1202501, 1202501, 1202501 }, days.Select(x => x.GroupKey));
        Assert.All(days, x => Assert.Empty(x.DailyFehlzeits));
        Assert.Equal(TimeSpan.FromHours(3), cache.WeeklyPZEsum.Single().Value);
        // An empty booking list gives no days at all.
        StandIn.Put("api/Personalzeit/ByMitarbeiter", "[]");
        Assert.Empty(await logic.GetKWGroupablePersonalzeitDays());
    }
}

public class WorkingTimeOverviewTests
{
    [Fact]
    public async Task WeekAndDayOverview()
    {
        var (client, _, _) = await StandIn.SignInDi();
        var service = new PersonalzeitService(client);
        // The overview logic caches week answers in the MemoryCache it is given.
        var overview = new PersonalzeitOverviewLogic(service, new MemoryCache(new MemoryCacheOptions()));
        StandIn.Put("api/Personalzeit/overview/1/2025", new WeekOverviewDto { CalendarWeek = 1, FirstDayOfWeek = new DateTime(2024, 12, 30) });
        StandIn.Put("api/Personalzeit/overview/1/2024", "null");
        int start = StandIn.Requests().Count;
        int Fetched(int year) => StandIn.Requests().Skip(start).Count(x => x.Route == $"/api/Personalzeit/overview/1/{year}");

        // The second call is served from the cache, so there is one fetch; force bypasses the
        // cache and fetches again.
        Assert.Equal(new DateTime(2024, 12, 30), (await overview.GetOverview(1, 2025)).FirstDayOfWeek);
        Assert.NotNull(await overview.GetOverview(1, 2025));
        Assert.Equal(1, Fetched(2025));
        Assert.NotNull(await overview.GetOverview(1, 2025, force: true));
        Assert.Equal(2, Fetched(2025));
        // A null answer is not cached, so both calls fetch and two requests are logged.
        Assert.Null(await overview.GetOverview(1, 2024));
        Assert.Null(await overview.GetOverview(1, 2024));
        Assert.Equal(2, Fetched(2024));

        // GetPersonalzeitOverview with only a week number puts the current year into its route.
        await Views(
            ($"api/Personalzeit/overview/1/{DateTime.Now.Year}", "{}", async () => await service.GetPersonalzeitOverview(1)),
            ("api/Personalzeit/overview/mitarbeiter/7/2025-3-5", "{}", async () => await service.GetPersonalzeitOverviewByMitarbeiter(Day, 7)),
            ("api/Personalzeit/timeline/2025-03-05", "[]", async () => await service.GetTimelineEntry(Day)),
            ("api/Personalzeit/view/mobile/Overview?kw=10&year=2025", "[]", async () => await service.GetKWOverview(10, 2025)),
            ("api/Personalzeit/view/minimal/tage/5", "[]", async () => await service.GetPersonalzeit(5)),
            ("api/Personalzeit/view/verwaltung/zeitraum/2025-3", "[]", async () => await service.GetPersonalzeitVerwaltungsOverviewV2(Day)),
            ("api/Personalzeit/view/verwaltung/auswertung/ByMitarbeiter/7", "[]", async () => await service.GetPersonalzeitViewModelVerwaltungsAuswertungByMitarbeiter(7)),
            ("api/Personalzeit/view/Personalzeit/ByDate/2025-3-5", "[]", async () => await service.GetPersonalzeitbyDate(Day)));

        // ModifyWithoutReset PUTs to the noreset route without any funktion header.
        Assert.Equal("ohne", (await service.ModifyWithoutReset(5, new Personalzeit { Bemerkung = "ohne" })).Bemerkung);
        var sent = StandIn.Last("api/Personalzeit/noreset/5");
        Assert.Equal(("PUT", false), (sent.Method, sent.Headers.ContainsKey("funktion")));

        // A whole serialised DayOverviewDTO, so the answer also holds the mapped lists.
        StandIn.Put("api/Personalzeit/overview/2025-3-5", new DayOverviewDTO
        {
            Date = Day, Ist = 4, Soll = 480, Pause = 15,
            Personalzeits = new() { new Personalzeit { PersonalzeitID = 6, Start = Day.AddHours(8), Ende = Day.AddHours(12) } },
            PersonalzeitUnterbrechungs = new() { new PersonalzeitUnterbrechung { PersonalzeitUnterbrechungID = 4, Dauer = 90 } }
        });
        // Start and end come from the single record, 8:00 to 12:00. TotalPausen adds Pause 15 and
        // the break's 90 to get 105. Percentage 50 matches Ist 4 taken as 240 minutes of Soll 480.
        var d = await service.GetPersonalzeitOverview(Day);
        Assert.Equal(("8:00", "12:00", Day.AddHours(12), 50m, "105 m", false, true, false),
            (d.TotalStart, d.TotalEnde, d.TotalEndTime, d.Percentage, d.TotalPausen, d.IsNonWorkDay, d.DisplayTime, d.DisplayMultipleIncidences));
        Assert.Equal((4m, 6, Day.AddHours(8), 4, 90), (d.Ist, d.MappedPersonalzeits.Single().PersonalzeitID, d.MappedPersonalzeits.Single().Start,
            d.MappedUnterbrechungs.Single().PersonalzeitUnterbrechungID, d.MappedUnterbrechungs.Single().Dauer));
    }

    [Fact]
    public async Task BreaksAndDailyTotals()
    {
        var (client, state, _) = await StandIn.SignInDi();
        var breaks = new PersonalzeitUnterbrechungService(client);
        StandIn.Put("api/PersonalzeitUnterbrechung/auto", new PersonalzeitUnterbrechung { PersonalzeitUnterbrechungID = 8, Dauer = 30 });
        // PZEUnterbrechungBuchen POSTs to the auto route with an empty body and returns the break
        // the server answers.
        var booked = await new PersonalzeitUnterbrechungLogic(state, breaks).PZEUnterbrechungBuchen();
        var sent = StandIn.Last("api/PersonalzeitUnterbrechung/auto");
        Assert.Equal(("POST", "", 8, 30), (sent.Method, sent.Body, booked.PersonalzeitUnterbrechungID, booked.Dauer));

        StandIn.Put("api/PersonalzeitUnterbrechung/ByDay/2025-3-5", new[] { new PersonalzeitUnterbrechung { Dauer = 15 } });
        Assert.Equal(15, (await breaks.GetUnterbrechungByDate(Day)).Single().Dauer);
        // No answer is fixed for create or get, so the read-back PersonalzeitID shows the backend
        // kept the created break.
        var created = await breaks.CreateAsync(new PersonalzeitUnterbrechung { PersonalzeitID = 3, Dauer = 10 });
        Assert.Equal("POST", StandIn.Last("api/PersonalzeitUnterbrechung").Method);
        Assert.Equal((3, 10), ((await breaks.GetAsync(created.PersonalzeitUnterbrechungID)).PersonalzeitID, created.Dauer));

        var start = new StartService(client);
        var totals = new StartLogic(start);
        // GesammtStempelZeit passes through as is, while GesammtUnterbrechungszeit 45 becomes 45
        // minutes.
        StandIn.Put("api/Start/userinfo", new UserInfoDTO { GesammtStempelZeit = TimeSpan.FromHours(7.5), GesammtUnterbrechungszeit = 45 });
        Assert.Equal((TimeSpan.FromHours(7.5), TimeSpan.FromMinutes(45)), (await totals.GetTotalDailyPZE(), await totals.GetTotalUnterbrechungszeit()));
        // A 500 gives zero for both totals instead of an exception.
        StandIn.Put("api/Start/userinfo", "Fehler", 500, "text/plain");
        Assert.Equal((TimeSpan.Zero, TimeSpan.Zero), (await totals.GetTotalDailyPZE(), await totals.GetTotalUnterbrechungszeit()));
        StandIn.Put("api/Start/V2/2025-3-5", "{}");
        Assert.NotNull(await start.GetDtoV2(Day));
    }
}

public class WorkingTimeStaticStackTests
{
    [Fact]
    public async Task RepositoriesSendTheirRoutes()
    {
        // The static repositories use the endpoint set by SignInStatic.
        await StandIn.SignInStatic();
        var repo = PersonalzeitRepository.Instance;
        // StartManuel is sent as funktion 2 and EndeManuel as 3, the same codes as the manual
        // start and stop in the logic tests.
        var created = await repo.Create(new Personalzeit { MitarbeiterID = 1, Start = Day.AddHours(8) }, PersonalzeitVerlaufEintragFunktion.StartManuel);
        var sent = StandIn.Last("api/Personalzeit");
        Assert.Equal(("POST", "2", Day.AddHours(8)), (sent.Method, sent.Headers["funktion"], created.Start));
        int id = created.PersonalzeitID;
        created.Ende = Day.AddHours(12);
        var modified = await repo.Modify(id, created, PersonalzeitVerlaufEintragFunktion.EndeManuel);
        sent = StandIn.Last($"api/Personalzeit/{id}");
        Assert.Equal(("PUT", "3", Day.AddHours(12)), (sent.Method, sent.Headers["funktion"], modified.Ende));
        // As on the DI stack, ModifyWithoutReset sends no funktion header.
        Assert.Equal(id, (await repo.ModifyWithoutReset(id, created)).PersonalzeitID);
        sent = StandIn.Last($"api/Personalzeit/noreset/{id}");
        Assert.Equal(("PUT", false), (sent.Method, sent.Headers.ContainsKey("funktion")));
        StandIn.Put("api/Personalzeit/offen", new PersonalzeitOffenDTO { Personalzeit = created });
        Assert.Equal(id, (await repo.GetOffenDTO()).Personalzeit.PersonalzeitID);

        var history = PersonalzeitVerlaufEintragRepository.Instance;
        // A DI client is needed only for the service call on the monthly history view.
        var (client, _, _) = await StandIn.SignInDi();
        await Views(
            ("api/Personalzeit/UserOffen", "[]", async () => await repo.GetOffen()),
            ("api/Personalzeit/view/mobile/Overview?kw=10&year=2025", "[]", async () => await repo.GetKWOverviewAsync(10, 2025)),
            ("api/Personalzeit/view/minimal/tage/5", "[]", async () => await repo.GetPersonalzeitsAsync(5)),
            ("api/Personalzeit/view/verwaltung/auswertung/ByMitarbeiter/7", "[]", async () => await repo.GetPersonalzeitViewModelVerwaltungAuswertungByMitarbeiter(7)),
            ("api/Personalzeit/byGewertetDatum/7/2025-3-5", "[]", async () => await repo.GetAllForMitarbeiterByGewertetDatum(7, Day)),
            ("api/PersonalzeitVerlaufEintrag/dto/5", "{}", async () => await history.GetDTOByPersonalzeit(5)),
            ("api/PersonalzeitVerlaufEintrag/GetDTOByMonth/2025-3", "[]", async () => await history.GetDTOByMonth(Day)),
            ("api/PersonalzeitVerlaufEintrag/GetDTOByMonth/2025-3", "[]", async () => await new PersonalzeitVerlaufEintragService(client).GetDTOByMonth(Day)),
            ("api/Start/2025-3-5", "{}", async () => await StartRepository.Instance.GetDto(Day)),
            ("api/Schnellerfassung/2025-3-5", "{}", async () => await SchnellerfassungRepository.Instance.GetDto(Day)));

        // Accept and Decline POST the bare id as the whole body.
        foreach (var (route, call) in new (string, Func<int, Task<bool>>)[] { ("accept", history.Accept), ("decline", history.Decline) })
        {
            Assert.True(await call(7));
            sent = StandIn.Last($"api/PersonalzeitVerlaufEintrag/{route}");
            Assert.Equal(("POST", "7"), (sent.Method, sent.Body));
        }

        // AutoPause POSTs with an empty body and returns the answered break.
        StandIn.Put("api/PersonalzeitUnterbrechung/auto", new PersonalzeitUnterbrechung { Dauer = 30 });
        Assert.Equal(30, (await PersonalzeitUnterbrechungRepository.Instance.AutoPause()).Dauer);
        sent = StandIn.Last("api/PersonalzeitUnterbrechung/auto");
        Assert.Equal(("POST", ""), (sent.Method, sent.Body));
    }
}
