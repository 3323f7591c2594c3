/*
 * Exercises the leave-request, absence, absence-rule, leave-system and notification calls against
 * StandIn. Each test signs in, registers canned answers with StandIn.Put for the routes it needs,
 * and calls a service built on the DI client or a static repository Instance. It then checks the
 * returned values and the request StandIn recorded for the route: method, body or headers. Routes
 * given to Put and Last have no leading slash, while entries of StandIn.Requests() carry one.
 * Tests that sign in both ways let one canned route serve both stacks.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DependencyInjection;
using ZeiterfassungSDK.DependencyInjection.Logic;
using ZeiterfassungSDK.DependencyInjection.Modules.Fehlzeits;
using ZeiterfassungSDK.DependencyInjection.Modules.Terminal;
using ZeiterfassungSDK.DependencyInjection.Modules.User;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.DTOs.Urlaubsantrags;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.Repositories;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.Tests;

public class LeaveRequestTests
{
    private static readonly DateTime Day = new(2024, 3, 5);

    /// <summary>
    /// Reads back what the code under test sent: the body of the last request StandIn recorded for
    /// the route, deserialized as T. It only makes sense after a call has hit that route.
    /// </summary>
    private static T Sent<T>(string route) => JsonConvert.DeserializeObject<T>(StandIn.Last(route).Body);

    [Fact]
    public async Task FileAndWithdrawLeave()
    {
        // The logic is built from the DI client and the state of this sign-in; the signed-out
        // logic further down differs only in its state.
        var (client, state, config) = await StandIn.SignInDi();
        var logic = new UrlaubsAntragLogic(new UrlaubsantragService(client), state);

        // A date list plus one key becomes one entry per date, all with that key, MitarbeiterID 1
        // and no half day. For example, Day and Day+1 with key 7 give two entries keyed 7, and the
        // text goes into Notiz.
        Assert.True(await logic.GenerateUrlaubsantrag(new List<DateTime> { Day, Day.AddDays(1) }, new FehlzeitenSchluessel { FehlzeitenSchluesselID = 7 }, "Sommer"));
        var sent = Sent<UrlaubsantragRequest>("api/Urlaubsantrag/antrag");
        Assert.Equal("Sommer", sent.Notiz);
        Assert.Equal(new[] { (Day, (int?)7, 1, false), (Day.AddDays(1), 7, 1, false) },
            sent.UrlaubEintrags.Select(x => (x.Datum, x.FehlzeitenSchluesselID, x.MitarbeiterID, x.Halbtags)));

        // Day entries carry their own half-day flag, so the second one becomes Halbtags true. With
        // a null key every entry is sent with a null FehlzeitenSchluesselID and the call still
        // succeeds, unlike the date-list overload below.
        var days = new List<UrlaubsAntragsDayEntry> { new() { Date = Day }, new() { Date = Day.AddDays(2), HalberTag = true } };
        Assert.True(await logic.GenerateUrlaubsantrag(days, null, "Arzt"));
        sent = Sent<UrlaubsantragRequest>("api/Urlaubsantrag/antrag");
        Assert.Equal(new[] { (Day, (int?)null, 1, false), (Day.AddDays(2), null, 1, true) },
            sent.UrlaubEintrags.Select(x => (x.Datum, x.FehlzeitenSchluesselID, x.MitarbeiterID, x.Halbtags)));

        // Withdrawing sends DELETE to the request's ID route, so that route gets an answer first;
        // it is allowed here because the status is Angetragen.
        StandIn.Put("api/urlaubsantrag/antrag?ID=31", "{}");
        Assert.True(await logic.DeleteUrlaubsantrag(new Urlaubsantrag { UrlaubsantragID = 31, Antragstatus = Antragstatus.Angetragen }));
        Assert.Equal("DELETE", StandIn.Last("api/urlaubsantrag/antrag?ID=31").Method);

        // Every call from here on must be refused before sending anything; the request count taken
        // now is compared at the end.
        var count = StandIn.Requests().Count;
        var signedOut = new UrlaubsAntragLogic(new UrlaubsantragService(client), new AuthenticationStateService(config));
        // A date list with a null key is refused, while day entries with a null key were accepted
        // above.
        Assert.False(await logic.GenerateUrlaubsantrag(new List<DateTime> { Day }, null, "ohne Schlüssel"));
        // The signed-out logic has a fresh state from the same config and refuses both filing
        // overloads and withdrawal, even with a key given.
        Assert.False(await signedOut.GenerateUrlaubsantrag(new List<DateTime> { Day }, new FehlzeitenSchluessel(), "x"));
        Assert.False(await signedOut.GenerateUrlaubsantrag(days, new FehlzeitenSchluessel(), "x"));
        Assert.False(await signedOut.DeleteUrlaubsantrag(new Urlaubsantrag { UrlaubsantragID = 31 }));
        // Null requests and already decided ones, Genehmigt or Abgelehnt, cannot be withdrawn.
        Assert.False(await logic.DeleteUrlaubsantrag(null));
        foreach (var status in new[] { Antragstatus.Genehmigt, Antragstatus.Abgelehnt })
            Assert.False(await logic.DeleteUrlaubsantrag(new Urlaubsantrag { UrlaubsantragID = 31, Antragstatus = status }));
        Assert.Equal(count, StandIn.Requests().Count);
    }

    [Fact]
    public async Task LeaveRequestsAndApprovals()
    {
        var (client, _, _) = await StandIn.SignInDi();
        await StandIn.SignInStatic();
        var service = new UrlaubsantragService(client);
        const string antrag = "api/urlaubsantrag/antrag?ID=4";
        // Request 4 answers with one absence, ID 9; the loads below and Accept/Decline both read
        // it.
        StandIn.Put(antrag, new UrlaubsAntragDTO { Fehlzeits = new() { new Fehlzeit { FehlzeitID = 9, Datum = Day } } });

        // The sync and async variants share the route, and the same route serves both GET and
        // DELETE.
        Assert.Equal(9, service.GetUrlaubsantrag(4).Fehlzeits.Single().FehlzeitID);
        Assert.Equal(9, (await service.GetUrlaubsantragAsync(4)).Fehlzeits.Single().FehlzeitID);
        Assert.Equal("GET", StandIn.Last(antrag).Method);
        Assert.True(service.DeleteUrlaubsantrag(4));
        Assert.Equal("DELETE", StandIn.Last(antrag).Method);
        Assert.True(await service.DeleteUrlaubsantragAsync(4));
        Assert.Equal("DELETE", StandIn.Last(antrag).Method);

        var request = new UrlaubsantragRequest { Notiz = "Terminal", UrlaubEintrags = new() { new UrlaubEintrag { Datum = Day, MitarbeiterID = 1 } } };
        // Terminal filing puts the second argument into the query as ausweis, so 4711 and 4712
        // land on separate routes and each body can be read back on its own.
        Assert.True(service.PostUrlaubsAntrag(request, "4711"));
        Assert.Equal("Terminal", Sent<UrlaubsantragRequest>("api/urlaubsantrag/antrag/terminal?ausweis=4711").Notiz);
        Assert.True(await service.PostUrlaubsAntragAsync(request, "4712"));
        Assert.Equal(Day, Sent<UrlaubsantragRequest>("api/urlaubsantrag/antrag/terminal?ausweis=4712").UrlaubEintrags.Single().Datum);

        // Each list query is paired with the route its arguments must produce. Only the year of a
        // DateTime is used, so 2023-06-30 gives ByUser/2023, and GetAllByYearAndStatus appends the
        // status after the year, giving 2021/2.
        var lists = new (string Route, Func<Task<List<NotificationUrlaubsantrag>>> Call)[]
        {
            ("api/Urlaubsantrag/ByUser/2023", () => service.GetByUserAndYear(new DateTime(2023, 6, 30))),
            ("api/Urlaubsantrag/ByYear/2022", () => service.GetByYear(2022)),
            ("api/Urlaubsantrag/2021/2", () => service.GetAllByYearAndStatus(new DateTime(2021, 2, 3), 2)),
            ("api/Urlaubsantrag/Urlaubsantrag", () => service.GetAllAntrags()),
        };
        foreach (var (route, call) in lists)
        {
            // Two empty objects as the answer make a count of 2 proof that the list came from this
            // route.
            StandIn.Put(route, "[{},{}]");
            Assert.Equal(2, (await call()).Count);
            Assert.Equal("GET", StandIn.Last(route).Method);
        }

        foreach (var decline in new[] { false, true })
        {
            // Accept and Decline load request 4 and post its absences to the selection route.
            // Decline is the only flag that differs, LimitToSelection stays false, and absence ID
            // 9 comes from the answer set up for request 4.
            Assert.True(decline ? await service.Decline(4) : await service.Accept(4));
            var sent = Sent<UrlaubsantragConfirmRequest>("api/Urlaubsantrag/selection");
            Assert.Equal((decline, false, 9), (sent.Decline, sent.LimitToSelection, sent.Fehlzeits.Single().FehlzeitID));
        }
        // a request that cannot be loaded is neither accepted nor declined
        int selections = StandIn.Requests().Count(x => x.Route == "/api/Urlaubsantrag/selection");
        // Request 5 has no canned answer, so loading it fails; the recorded route is matched with
        // its leading slash.
        Assert.False(await service.Accept(5));
        Assert.False(await service.Decline(5));
        Assert.Equal(selections, StandIn.Requests().Count(x => x.Route == "/api/Urlaubsantrag/selection"));

        // One canned answer serves both the DI service and the static repository, which were
        // signed in separately above.
        StandIn.Put("api/FehlzeitenSchluessel/beantragbar", new[] { new FehlzeitenSchluessel { FehlzeitenSchluesselID = 2, Beschreibung = "Urlaub" } });
        Assert.Equal("Urlaub", (await new FehlzeitenSchluesselService(client).GetBeantragbar()).Single().Beschreibung);
        Assert.Equal(2, (await FehlzeitenSchluesselRepository.Instance.GetBeantragbar()).Single().FehlzeitenSchluesselID);
    }
}

public class LeaveAbsenceTests
{
    private static readonly DateTime Day = new(2024, 3, 5);

    [Fact]
    public async Task AbsenceRecords()
    {
        var (client, _, _) = await StandIn.SignInDi();
        await StandIn.SignInStatic();
        var service = new FehlzeitService(client);
        var fehlzeits = new[] { new Fehlzeit { FehlzeitID = 5, Datum = Day } };
        var schluessel = new FehlzeitenSchluessel { FehlzeitenSchluesselID = 2 };

        // Month routes are built as year-month without zero padding, so Day, 5 March 2024, gives
        // 2024-3; the DI service and the repository share the route.
        StandIn.Put("api/Fehlzeit/view/verwaltung/2024-3", "[{},{}]");
        Assert.Equal(2, (await service.GetMonatsergebnisViewVerwaltung(Day)).Count);
        Assert.Equal(2, (await FehlzeitRepository.Instance.GetMonatsergebnisViewVerwaltung(Day)).Count);
        StandIn.Put("api/Fehlzeit/view/verwaltung/timeline/2024-3", new[] { new TimeLineRowDTO<TimeLineItemDTO<FehlzeitenSchluessel>, FehlzeitenSchluessel>
            { Title = "Anna", Items = new() { new() { Start = Day, Ende = Day.AddDays(2), Value = schluessel } } } });
        // The timeline call is generic in its item type; the row read back must keep its Title,
        // the item's end and the nested key ID 2.
        var row = (await service.GetMonatsergebnisViewVerwaltungSpanV2<TimeLineItemDTO<FehlzeitenSchluessel>>(Day)).Single();
        Assert.Equal(("Anna", Day.AddDays(2), 2), (row.Title, row.Items.Single().Ende, row.Items.Single().Value.FehlzeitenSchluesselID));

        // The DI service uses the v2 calendar route and the repository the older one; both write
        // the range as unpadded dates such as 2024-3-1.
        StandIn.Put("api/Fehlzeit/v2/view/calendar/2024-3-1/2024-3-31", "{}");
        Assert.NotNull(await service.GetCalendarUrlaubAsync(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)));
        StandIn.Put("api/Fehlzeit/view/calendar/2024-3-1/2024-3-31", "{}");
        Assert.NotNull(await FehlzeitRepository.Instance.GetUrlaubData(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)));
        StandIn.Put("api/Fehlzeit/workdays/1", "[3,4]");
        Assert.Equal(new[] { 3, 4 }, await service.GetUserWorkDays(1));
        StandIn.Put("api/Fehlzeit/2024-3-1/2024-3-31", fehlzeits);
        Assert.Equal(5, (await service.GetFehlzeiten(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31))).Single().FehlzeitID);
        StandIn.Put("api/Fehlzeit/ByYear/2024", fehlzeits);
        Assert.Equal(Day, (await FehlzeitRepository.Instance.GetAllByYear(2024)).Single().Datum);

        // CreateMany posts the whole list in one body, two entries here, and returns what the
        // route answers: the canned absence 5, not the posted dates. DeleteMany sends DELETE to
        // the same route with the absences as body.
        StandIn.Put("api/Fehlzeit/many", fehlzeits);
        var dates = new List<FehlzeitDate> { new() { FehlzeitDateID = 1 }, new() { FehlzeitDateID = 2 } };
        Assert.Equal(5, (await service.CreateMany(dates)).Single().FehlzeitID);
        Assert.Equal(("POST", 2), (StandIn.Last("api/Fehlzeit/many").Method, JArray.Parse(StandIn.Last("api/Fehlzeit/many").Body).Count));
        Assert.Equal(5, (await FehlzeitRepository.Instance.CreateMany(dates)).Single().FehlzeitID);
        Assert.Equal(2, (int)JArray.Parse(StandIn.Last("api/Fehlzeit/many").Body)[1]["FehlzeitDateID"]);
        Assert.True(await FehlzeitRepository.Instance.DeleteMany(fehlzeits.ToList()));
        Assert.Equal(("DELETE", 5), (StandIn.Last("api/Fehlzeit/many").Method, (int)JArray.Parse(StandIn.Last("api/Fehlzeit/many").Body)[0]["FehlzeitID"]));

        // No canned answers are set for the plain item routes; the test relies on StandIn keeping
        // what CreateAsync created, so reading, modifying and listing find it by its new ID.
        var created = await service.CreateAsync(new Fehlzeit { Datum = Day, FehlzeitenSchluessel = schluessel });
        Assert.Equal(Day, (await service.GetAsync(created.FehlzeitID)).Datum);
        Assert.Equal(Day.AddDays(1), (await service.ModifyAsync(new Fehlzeit { Datum = Day.AddDays(1) }, created.FehlzeitID)).Datum);
        Assert.Contains(await service.GetAllAsync(), x => x.FehlzeitID == created.FehlzeitID);
        Assert.True(await service.DeleteAsync(created, created.FehlzeitID));
        Assert.Equal("DELETE", StandIn.Last($"api/Fehlzeit/{created.FehlzeitID}").Method);

        // Absence rules go through a request object; an empty request is sent as {}, and Modify
        // PUTs it to the route with the rule ID.
        StandIn.Put("api/FehlzeitenRegel/request", new FehlzeitenRegel { FehlzeitenRegelID = 3 });
        Assert.Equal(3, (await FehlzeitenRegelRepository.Instance.Create(new FehlzeitenRegelRequest())).FehlzeitenRegelID);
        Assert.Equal("POST", StandIn.Last("api/FehlzeitenRegel/request").Method);
        StandIn.Put("api/FehlzeitenRegel/request/3", new FehlzeitenRegel { FehlzeitenRegelID = 3 });
        Assert.Equal(3, (await FehlzeitenRegelRepository.Instance.Modify(3, new FehlzeitenRegelRequest())).FehlzeitenRegelID);
        Assert.Equal(("PUT", "{}"), (StandIn.Last("api/FehlzeitenRegel/request/3").Method, StandIn.Last("api/FehlzeitenRegel/request/3").Body));

        // These three repositories are checked only through their base CRUD.
        await RoundTrip(FehlzeitenRegelnZuordnungRepository.Instance, x => x.FehlzeitenRegelnZuordnungID);
        await RoundTrip(FehlzeitenSchluesselKategorieRepository.Instance, x => x.FehlzeitenSchluesselKategorieID);
        await RoundTrip(FehlzeitenSchluesselVorlageRepository.Instance, x => x.FehlzeitenSchluesselVorlageID);

        // Get without arguments and Get with year and month use separate routes, told apart by how
        // many items each answers.
        StandIn.Put("api/FehlerhafteZeiten", "[{}]");
        StandIn.Put("api/FehlerhafteZeiten/2024/3", "[{},{}]");
        var fehlerhaft = new FehlerhafteZeitenService(client);
        Assert.Single(await fehlerhaft.Get());
        Assert.Equal(2, (await fehlerhaft.Get(2024, 3)).Count);
        Assert.Single(await FehlerhafteZeitenRepository.Instance.Get());
    }

    /// <summary>
    /// Runs create, read, modify, list and delete on one repository and reads the key through the
    /// id delegate. It needs the item route to be api/ plus the entity type name, and expects a
    /// read after deletion to give null.
    /// </summary>
    private static async Task RoundTrip<TRepo, T>(RepositoryBase<TRepo, int, T> repo, Func<T, int> id) where TRepo : class, new() where T : class, new()
    {
        // The key is assigned when the record is created, so it must be positive.
        var key = id(await repo.Create(new T()));
        Assert.True(key > 0);
        Assert.Equal(key, id(await repo.GetSingle(key)));
        Assert.Equal(key, id(await repo.Modify(key, new T())));
        Assert.Contains(await repo.GetAll(), x => id(x) == key);
        Assert.True(await repo.Delete(key));
        Assert.Equal("DELETE", StandIn.Last($"api/{typeof(T).Name}/{key}").Method);
        Assert.Null(await repo.GetSingle(key));
    }

}

public class LeaveLinkTests
{
    [Fact]
    public async Task LeaveSystemAndNotifications()
    {
        await StandIn.SignInStatic();
        var tanss = TanssRepository.Instance;
        // Each leave kind is listed with its route, a create call with an empty request and a get
        // call. The get is wrapped to return object so all three fit one tuple type.
        var kinds = new (string Route, Func<Task<bool>> Create, Func<Task<object>> Get)[]
        {
            ("api/Tanss/urlaub", () => tanss.CreateUrlaub(new UrlaubsantragTanssRequest()), async () => await tanss.GetUrlaub()),
            ("api/Tanss/krankheit", () => tanss.CreateKrankheit(new KrankheitTanssRequest()), async () => await tanss.GetKrankheit()),
            ("api/Tanss/abwesenheit", () => tanss.CreateAbwesenheit(new AbwesenheitTanssRequest()), async () => await tanss.GetAbwesenheit()),
        };
        foreach (var (route, create, get) in kinds)
        {
            // Create posts the empty request as {} and get reads the same route with GET, so Last
            // shows the method of each step in turn.
            Assert.True(await create());
            Assert.Equal(("POST", "{}"), (StandIn.Last(route).Method, StandIn.Last(route).Body));
            Assert.NotNull(await get());
            Assert.Equal("GET", StandIn.Last(route).Method);
        }

        // GetAll of notifications answers a single display object, not a list.
        StandIn.Put("api/Notification", new NotificationDisplay { NotificationDisplayID = 2 });
        Assert.Equal(2, (await NotificationRepository.Instance.GetAll()).NotificationDisplayID);
        Assert.Equal("GET", StandIn.Last("api/Notification").Method);
        // MarkAsRead posts the entry itself to markread; the ID 8 read back from the body shows
        // which entry was sent.
        Assert.True(await NotificationRepository.Instance.MarkAsRead(new NotificationEntry { NotificationEntryID = 8 }));
        var sent = StandIn.Last("api/Notification/markread");
        Assert.Equal(("POST", 8), (sent.Method, JsonConvert.DeserializeObject<NotificationEntry>(sent.Body).NotificationEntryID));
    }
}
