/*
 * Checks that staff, order, calendar, file, contact, attendance, import and production calls of
 * both SDK stacks hit the expected route with the expected method, body and auth header, and hand
 * back the fixed answer. StaffCheck is the shared harness: Sends fixes the answer of a route with
 * StandIn.Put, runs each lambda, compares the last request on that route, then re-serializes the
 * result and compares it with the answer text. Silent asserts that a call sends nothing. The Crud
 * helpers run one create, modify, list, delete and get sequence for both RepositoryBase and
 * AuthenticatedCrudServiceBase. Tests that use both stacks sign in on each first.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Modules.Abteilungs;
using ZeiterfassungSDK.DependencyInjection.Modules.Auftraege;
using ZeiterfassungSDK.DependencyInjection.Modules.Import;
using ZeiterfassungSDK.DependencyInjection.Modules.Kalenders;
using ZeiterfassungSDK.DependencyInjection.Modules.Localization;
using ZeiterfassungSDK.DependencyInjection.Modules.Umbuchungschluesels;
using ZeiterfassungSDK.DependencyInjection.Modules.User;
using ZeiterfassungSDK.DependencyInjection.Modules.Views;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.DTOs.PasswordReset;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Enums.Localization;
using ZeiterfassungSDK.Helper;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.Repositories;
using ZeiterfassungSDK.RequestObjects;
using static ZeiterfassungSDK.Tests.StaffCheck;

#pragma warning disable CS1998 // the sync calls of the DI services are wrapped in async lambdas

namespace ZeiterfassungSDK.Tests;

internal static class StaffCheck
{
    /// <summary>
    /// Routes render this day in several forms: year-month-day without leading zeros, year-month,
    /// or its Ticks for Favorit views.
    /// </summary>
    public static readonly DateTime Day = new(2024, 3, 5);

    /// <summary>
    /// GET with an empty body and a signed-in request.
    /// </summary>
    public static Task Gets<T>(string route, string answer, params Func<Task<T>>[] runs) => Sends(true, route, "GET", "", answer, runs);

    /// <summary>
    /// Same as the full overload with signedIn set to true.
    /// </summary>
    public static Task Sends<T>(string route, string method, string body, string answer, params Func<Task<T>>[] runs) =>
        Sends(true, route, method, body, answer, runs);

    /// <summary>
    /// Fixes the answer of api/{route}; each run must send method and body (null: any) there, with a sign-in
    /// token or without any Authorization header, and hand back the answer (bool and void calls: true).
    /// </summary>
    public static async Task Sends<T>(bool signedIn, string route, string method, string body, string answer, params Func<Task<T>>[] runs)
    {
        foreach (var run in runs)
        {
            // The answer is fixed again before every run, so each lambda gets the same response
            // whatever earlier runs sent.
            StandIn.Put("api/" + route, answer);
            var got = await run();
            var sent = StandIn.Last("api/" + route);
            // A null body is compared with the sent body itself and so accepts anything; signedIn
            // is compared with the presence of an Authorization header, so signedIn false demands
            // that none was sent.
            Assert.Equal((method, body ?? sent.Body, signedIn), (sent.Method, sent.Body, sent.Headers.ContainsKey("Authorization")));
            // Signed-in requests must carry a Bearer header with a token that starts with ey.
            if (signedIn)
                Assert.StartsWith("Bearer ey", sent.Headers["Authorization"]);
            // Bool results, and the lambdas that wrap void calls with return true, must be true;
            // anything else must serialize back to exactly the answer text, e.g. the answer One
            // must come back as the same single-property object.
            if (got is bool ok)
                Assert.True(ok);
            else
                Assert.Equal(answer, JsonConvert.SerializeObject(got));
        }
    }

    /// <summary>The call sends no request at all.</summary>
    public static async Task<T> Silent<T>(Func<Task<T>> run)
    {
        // Equal counts before and after mean the call returned without sending anything.
        var before = StandIn.Requests().Count;
        var got = await run();
        Assert.Equal(before, StandIn.Requests().Count);
        return got;
    }
}

public class StaffAdministrationTests
{
    /// <summary>
    /// Canned answers for employee 7: one object and a list holding it.
    /// </summary>
    const string One = "{\"MitarbeiterID\":7}", List = "[" + One + "]";

    [Fact]
    public async Task StaticStackStaffCalls()
    {
        await StandIn.SignInStatic();
        var repo = MitarbeiterRepository.Instance;
        var (req, pw) = (new MitarbeiterRequest(), new PasswordChangeRequest());
        // The static repository creates and modifies through the request sub-route, not the entity
        // route.
        await Sends("Mitarbeiter/request", "POST", "{}", One, () => repo.Create(req));
        await Sends("Mitarbeiter/request/7", "PUT", "{}", One, () => repo.Modify(7, req));
        // The status result must serialize to the answer text 1.
        await Sends("Mitarbeiter/ChangePassword", "POST", "{}", "1", () => repo.ChangePassword(pw));
        // The password goes out as a JSON string body; passing true adds the sa segment to the
        // route.
        await Sends("Mitarbeiter/ResetPassword/5", "POST", "\"geheim\"", "{}", () => repo.ResetPassword(5, "geheim"));
        await Sends("Mitarbeiter/ResetPassword/sa/5", "POST", "\"geheim\"", "{}", () => repo.ResetPassword(5, "geheim", true));
        await Sends("Mitarbeiter/ResetPasswordV2", "POST", "{}", "{}", () => repo.ResetPasswordV2(pw));
        await Sends("Mitarbeiter/import", "POST", "{}", "{}", () => repo.Import(new MitarbeiterImportRequest()));
        // ToggleServiceAdmin returns nothing, so the lambda awaits it and returns true; its POST
        // has an empty body.
        await Sends("Mitarbeiter/toggleServiceAdmin/7", "POST", "", "{}", async () => { await repo.ToggleServiceAdmin(7); return true; });
        await Sends("Mitarbeiter/serviceAdmin", "POST", "{}", One, () => repo.CreateServiceAdmin(new ServiceAdminRequest()));
        await Sends("Mitarbeiter/serviceAdmin/7", "PUT", One, One, () => repo.ModifyServiceAdmin(7, new Mitarbeiter { MitarbeiterID = 7 }));
        // The archive flag enters the route as the bool's ToString text, True.
        await Sends("Mitarbeiter/archive/7/True", "PUT", "", One, () => repo.Archive(7, true));
        await Gets("Mitarbeiter/ByFehlzeitenRegel/2", List, () => repo.GetAllByFehlzeitenRegel(2));
        await Gets("Mitarbeiter/ByAbteilung/3/1", "[{}]", () => repo.GetAllCheckByAbteilung(3, 1));
        await Gets("Mitarbeiter/all/1", List, () => repo.GetAll(1));
        await Gets("Mitarbeiter/WithFehlzeits/2024-3-5", "[{}]", () => repo.GetWithFehlzeits(Day));
        await Gets("Mitarbeiter/MinimumVerteilen/7", "3", () => repo.GetMinimumVerteilen(7));
        await Gets("Mitarbeiter/withServiceAdmin", List, () => repo.GetAllWithServiceAdmin());
        await Gets("Mitarbeiter/sdmDto", "[{}]", () => repo.GetAllStammdatenDto());
        await Gets("Mitarbeiter/byMonth/2024-3-5", List, () => repo.GetAllByMonth(Day));
        await Gets("Rolle/ByMitarbeiter/7", "[{\"RolleID\":2}]", () => RolleRepository.Instance.GetAllByMitarbeiter(7));
        await Gets("MitarbeiterRolleZuordnung/ByMitarbeiter/7", "[{\"MitarbeiterRolleZuordnungID\":4}]", () => MitarbeiterRolleZuordnungRepository.Instance.GetAllByMitarbeiter(7));

        // A refused ChangePassword with a text body maps to PasswordChangeStatus.Other in the
        // static stack; the DI service maps the same answer to FEHLER below.
        StandIn.Put("api/Mitarbeiter/ChangePassword", "abgelehnt", 400, "text/plain");
        Assert.Equal(PasswordChangeStatus.Other, await repo.ChangePassword(pw));
    }

    [Fact]
    public async Task DiStackStaffCalls()
    {
        var (client, _, config) = await StandIn.SignInDi();
        var svc = new MitarbeiterService(client, config);
        var (req, pw) = (new MitarbeiterRequest(), new PasswordChangeRequest());
        var redirect = "https://app.example/neu?x=1";
        // Reset requests are checked with signedIn false: no Authorization header although the
        // client signed in; the redirect appears escaped in the query and the body holds a
        // lowercase email property.
        await Sends(false, "Mitarbeiter/ResetPassword?redirecturi=" + Uri.EscapeDataString(redirect), "POST", "{\"email\":\"a@b.de\"}", "{}",
            () => svc.RequestPasswordReset("a@b.de", redirect));
        // Two different methods must produce the identical route and body.
        await Sends(false, "Mitarbeiter/TokenChangePassword", "POST", "{\"token\":\"t1\",\"password\":\"neu\"}", "{}",
            () => svc.RequestPasswordReset(new PasswortChangeRequest { Token = "t1", Password = "neu" }),
            () => svc.RequestTokenPasswortChange("t1", "neu"));
        await Gets("Mitarbeiter/ResetLink/7", "\"https://app.example/r/1\"", () => svc.RequestPasswordResetLink(7));
        await Sends("Mitarbeiter/ChangePassword", "POST", "{}", "0", () => svc.ChangePasswordAuthenticated(pw));
        await Sends("Mitarbeiter/ResetPasswordV2", "POST", "{}", "0", () => svc.ChangePasswordV2(pw));
        await Gets("Mitarbeiter/sdmDto", "[{}]", () => svc.GetAllStammdatenDto());
        // Passing true appends showhidden with the bool's True text.
        await Gets("Mitarbeiter/sdmDto?showhidden=True", "[{}]", () => svc.GetAllStammdatenDto(true));
        await Sends("Mitarbeiter/request", "POST", "{}", One, () => svc.Create(req));
        await Sends("Mitarbeiter/request/7", "PUT", "{}", One, () => svc.Modify(7, req));
        await Sends("Mitarbeiter/logoutall", "POST", "", "{}", () => svc.LogoutAllSessions());
        // The sync variant is wrapped in an async lambda so both variants fit the same Func type.
        await Gets("Mitarbeiter/byMonth/2024-3-5", List, async () => svc.GetAllByMonth(Day), () => svc.GetAllByMonthAsync(Day));
        // A null id makes Modify return null without sending a request.
        Assert.Null(await Silent(() => svc.Modify(null, req)));
        StandIn.Put("api/Mitarbeiter/ChangePassword", "abgelehnt", 400, "text/plain");
        Assert.Equal(PasswordChangeStatus.FEHLER, await svc.ChangePasswordAuthenticated(pw));

        var rollen = new RolleService(client);
        await Gets("Rolle/ByMitarbeiter/7", "[{\"RolleID\":2}]", () => rollen.GetAllByMitarbeiter(7));
        // A null employee id gives an empty list and no request.
        Assert.Empty(await Silent(() => rollen.GetAllByMitarbeiter(null)));
        StandIn.Put("api/Rolle/ByMitarbeiter/7", "", 500);
        // A 500 answer also gives an empty list, not null.
        Assert.Empty(await rollen.GetAllByMitarbeiter(7));

        var abteilungen = new AbteilungsService(client);
        var areq = new AbteilungRequest();
        const string a4 = "{\"AbteilungID\":4}";
        // The sync and async proxy variants must send the same POST to Abteilung/request.
        await Sends("Abteilung/request", "POST", "{}", a4, async () => abteilungen.CreateWithProxy(areq), () => abteilungen.CreateWithProxyAsync(areq));
        await Sends("Abteilung/request/4", "PUT", "{}", a4, async () => abteilungen.ModifyWithProxy(areq, 4), () => abteilungen.ModifyWithProxyAsync(areq, 4));
        await Gets("Abteilung/ByMitarbeiter/7", a4, () => abteilungen.GetByMitarbeiter(7), () => abteilungen.GetByMitarbeiterAsync(7));
        // A null employee id yields an Abteilung with id 0, again without a request.
        Assert.Equal(0, (await Silent(() => abteilungen.GetByMitarbeiter(null))).AbteilungID);
    }
}

public class StaffOrderTests
{
    [Fact]
    public async Task OrdersOrderTimesAndFavourites()
    {
        await StandIn.SignInStatic();
        var (client, _, _) = await StandIn.SignInDi();
        var repo = AuftragRepository.Instance;
        var svc = new AuftragService(client);
        var tage = new List<AuftragTagRequest> { new() };
        const string a3 = "{\"AuftragID\":3}";
        // Each route is checked for the static repository and for the sync and async DI methods in
        // turn.
        await Gets("Auftrag/ByAuftragsnummer/A-1", a3, () => repo.GetSingleByAuftragsnummer("A-1"),
            async () => svc.GetSingleByAuftragsnummer("A-1"), () => svc.GetSingleByAuftragsnummerAsync("A-1"));
        // The overview route uses only the year and month of Day.
        await Gets("Auftrag/GetZuordnung/2024-3", "[{\"AuftragTagID\":1}]", () => repo.GetZuordnungOverview(Day),
            () => svc.GetZuordnungOverview(Day), () => svc.GetZuordnungOverviewAsync(Day));
        await Sends("Auftrag/SetZuordnung", "POST", "[{}]", "{}", () => repo.SetZuordnung(tage),
            async () => svc.SetZuordnung(tage), () => svc.SetZuordnungAsync(tage));
        await Sends("Auftrag/DeleteZuordnung", "POST", "[{}]", "{}", () => repo.DeleteZuordnung(tage),
            async () => svc.DeleteZuordnung(tage), () => svc.DeleteZuordnungAsync(tage));
        // Typed as object because the three results differ in type; awaiting inside each lambda
        // lets them share one Func.
        await Gets<object>("Auftrag/view/auswertung/3", "[{}]", async () => await repo.GetViewAuswertungAuftrag(3),
            async () => svc.GetViewAuswertungAuftrag(3), async () => await svc.GetViewAuswertungAuftragAsync(3));
        await Gets<object>("Auftrag/view/auswertung/3/2024-3", "[{}]", async () => await repo.GetViewAuswertungAuftrag(3, Day),
            async () => svc.GetViewAuswertungAuftrag(3, Day), async () => await svc.GetViewAuswertungAuftragAsync(3, Day));
        await Gets("Auftrag/current", $"[{a3}]", () => repo.GetCurrent(), async () => svc.GetCurrent(), () => svc.GetCurrentAsync());
        await Gets("Auftrag/dto/2024-3-5", "{}", () => repo.GetDto(Day), async () => svc.GetDto(Day), () => svc.GetDtoAsync(Day));

        var zeit = AuftragzeitRepository.Instance;
        const string z4 = "{\"AuftragszeitID\":4}";
        // Both strings pass unchanged into the route.
        await Gets("Auftragszeit/view/verwaltung/MA/5", "[{}]", () => zeit.GetViewModel("MA", "5"));
        await Gets("Auftragszeit/UserView", $"[{z4}]", () => zeit.GetAuftragszeitViewAsync());
        await Gets("Auftragszeit/view/Auftragszeit/ByDate/2024-3-5", "[{}]", () => zeit.GetAuftragszeitbyDate(Day));
        await Gets("Auftragszeit/ExportView", $"[{z4}]", () => zeit.GetExportView());
        await Sends("Auftragszeit/noreset/4", "PUT", z4, z4, () => zeit.ModifyWithoutReset(4, new Auftragszeit { AuftragszeitID = 4 }));
        await Sends("Auftragszeit/processMany", "PUT", $"[{z4}]", "{}", () => zeit.ProcessMany(new() { new Auftragszeit { AuftragszeitID = 4 } }));
        // The answer is one day with one Personalzeit and one Auftragszeit whose two descriptions
        // differ.
        var zeiten = JsonConvert.SerializeObject(new PzeAzeDataDTO
        {
            MitarbeiterID = 1, MitarbeiterPersonalnummer = "P1", PzeAzeDTOs = new() { new PzeAzeDTO { Datum = Day,
                MinimalPersonalzeitDTOs = new() { new() { PersonalzeitID = 8 } },
                MinimalAuftragszeitDTOs = new() { new() { AuftragszeitID = 4, AuftragBezeichnung = "Bau", AuftragBezeichnung2 = "Nord" } } } }
        });
        var zeitService = new AuftragszeitService(client);
        await Gets("Auftragszeit/zeiten", zeiten, () => zeit.GetZeiten(), () => zeitService.GetZeiten());
        // BuildPzeAzeVM copies the employee's Personalnummer P1 into each Personalzeit view model
        // and joins the two descriptions, Bau and Nord, into Bau (Nord).
        var day = ZeitenHelper.BuildPzeAzeVM(await zeitService.GetZeiten()).Single();
        var pze = day.MinimalPersonalzeitVMs.Single();
        Assert.Equal((Day, 1, "P1", 8, "P1", "Bau (Nord)"),
            (day.Datum, day.MitarbeiterID, day.MitarbeiterPersonalnummer, pze.PersonalzeitID, pze.MitarbeiterPersonalnummer, day.MinimalAuftragszeitVMs.Single().AuftragBezeichnung));

        var fav = FavoritRepository.Instance;
        const string views = "[{\"FavViewID\":2}]";
        // The favourite view route carries Day.Ticks instead of a formatted date.
        await Gets($"Favorit/FavoritView/{Day.Ticks}", views, () => fav.GetFavoritViewAsync(Day));
        await Sends("Favorit/FavoritView", "POST", views, views, () => fav.PostFavView(new() { new FavView { FavViewID = 2 } }));
        await Gets("Favorit/UserView", "[{\"FavoritID\":5}]", () => fav.GetFavoritsAsync());
        // FindAndDelete sends a DELETE with an empty body on a route made of its two numbers.
        await Sends("Favorit/1/3", "DELETE", "", "{}", () => fav.FindAndDelete(1, 3));
    }
}

public class StaffCalendarTests
{
    [Fact]
    public async Task CalendarsShiftPlansAndBreaks()
    {
        await StandIn.SignInStatic();
        var (client, _, _) = await StandIn.SignInDi();
        var kalender = KalenderRepository.Instance;
        // The year goes into the route and the holiday list becomes the body.
        await Sends("Kalender/generate/2024", "POST", "[{\"FeiertagID\":1}]", "[{\"KalenderID\":1}]",
            () => kalender.Generate(new() { new Feiertag { FeiertagID = 1 } }, 2024));
        // Version two takes year, country and state as query parameters and posts an empty body.
        const string v2 = "Kalender/v2/generate?year=2024&country=DE&state=BY";
        await Sends(v2, "POST", "", "{}", () => kalender.GenerateDefaultV2(2024, "DE", "BY"));
        StandIn.Put("api/" + v2, "abgelehnt", 400, "text/plain");
        // A 400 answer makes GenerateDefaultV2 return false.
        Assert.False(await kalender.GenerateDefaultV2(2024, "DE", "BY"));
        await Gets("Kalender/Feiertags/byMonth/2024-3", "[1,5]", () => kalender.GetFeiertagsByMonth(Day));
        // The Land enum member's name appears in the route.
        await Gets("Bundesland/byLand/Oesterreich", "[{\"BundeslandID\":9}]", () => new BundeslandService(client).GetByLand(Land.Oesterreich));

        var plan = MitarbeiterTagesplanZuordnungRepository.Instance;
        var schichten = new List<SchichtplanRequest> { new() };
        await Gets("MitarbeiterTagesplanZuordnung/ByDate/2024-3-5", "[{}]", () => plan.GetByDate(Day));
        // Assign and Remove return nothing, so each lambda returns true after awaiting.
        await Sends("MitarbeiterTagesplanZuordnung/Assign", "POST", "[{}]", "{}", async () => { await plan.Assign(schichten); return true; });
        await Sends("MitarbeiterTagesplanZuordnung/Remove", "POST", "[{}]", "{}", async () => { await plan.Remove(schichten); return true; });

        var gruppe = TagesplanParameterGruppeRepository.Instance;
        const string g2 = "{\"TagesplanParameterGruppeID\":2}", p2 = "{\"PausenGruppeID\":2}";
        await Sends("TagesplanParameterGruppe/request", "POST", "{}", g2, () => gruppe.Create(new TagesplanParameterGruppeRequest()));
        await Sends("TagesplanParameterGruppe/request/2", "PUT", "{}", g2, () => gruppe.Modify(2, new TagesplanParameterGruppeRequest()));
        await Gets("TagesplanParameter/ByTagesplanParameterGruppe/2", "[{\"TagesplanParameterID\":3}]",
            () => TagesplanParameterRepository.Instance.GetAllByTagesplanParameterGruppe(2));
        await Sends("PausenGruppe/request", "POST", "{}", p2, () => PausenGruppeRepository.Instance.Create(new PausenGruppeRequest()));
        await Sends("PausenGruppe/request/2", "PUT", "{}", p2, () => PausenGruppeRepository.Instance.Modify(2, new PausenGruppeRequest()));
        await Gets("Pause/ByPausenGruppe/2", "[{\"PauseID\":6}]", () => PauseRepository.Instance.GetAllByPausenGruppe(2));
    }

    [Fact]
    public async Task BaseCrudOfPlanBreakBookingAndCalendarClasses()
    {
        await StandIn.SignInStatic();
        var (client, _, _) = await StandIn.SignInDi();
        // The same CRUD sequence runs over three static repositories and three DI services.
        await Crud(TagesplanRepository.Instance);
        await Crud(PausenTypRepository.Instance);
        await Crud(BuchungsgrundRepository.Instance);
        await Crud(new BuchungsgrundService(client));
        await Crud(new UmbuchungsSchluesselService(client));
        await Crud(new KalenderService(client));
    }

    /// <summary>
    /// Reads the property named after the type plus ID, e.g. TagesplanID for Tagesplan; a type
    /// without it makes the null-forgiving access throw.
    /// </summary>
    static int Id<T>(T x) => JObject.FromObject(x)[typeof(T).Name + "ID"]!.Value<int>();

    /// <summary>
    /// Checks the method of the last request on api/TypeName or api/TypeName/id, so every tested
    /// route must match its class name.
    /// </summary>
    static void Sent<T>(string method, int? id = null) =>
        Assert.Equal(method, StandIn.Last($"api/{typeof(T).Name}" + (id == null ? "" : $"/{id}")).Method);

    /// <summary>
    /// Adapts the repository methods to the common signature; their order already fits.
    /// </summary>
    static Task Crud<R, T>(RepositoryBase<R, int, T> repo) where R : class, new() where T : class, new() =>
        Crud<T>(repo.Create, repo.Modify, repo.GetAll, repo.Delete, repo.GetSingle);

    /// <summary>
    /// DI Modify and Delete take the entity first, so the lambdas swap the arguments and Delete
    /// gets a fresh T.
    /// </summary>
    static Task Crud<T>(AuthenticatedCrudServiceBase<T, int> svc) where T : class, new() =>
        Crud<T>(svc.CreateAsync, (id, x) => svc.ModifyAsync(x, id), svc.GetAllAsync, id => svc.DeleteAsync(new T(), id), svc.GetAsync);

    static async Task Crud<T>(Func<T, Task<T>> create, Func<int, T, Task<T>> modify, Func<Task<List<T>>> all,
        Func<int, Task<bool>> delete, Func<int, Task<T>> get) where T : class, new()
    {
        // An empty T is created and must come back with a server-assigned id, which then drives
        // the remaining steps.
        var id = Id(await create(new T()));
        Sent<T>("POST");
        // Modify must answer with the same id.
        Assert.Equal(id, Id(await modify(id, new T())));
        Sent<T>("PUT", id);
        Assert.Contains(await all(), x => Id(x) == id);
        Assert.True(await delete(id));
        Sent<T>("DELETE", id);
        // After Delete, Get must yield null.
        Assert.Null(await get(id));
    }
}

public class StaffSmallServiceTests
{
    [Fact]
    public async Task FilesContactAttendanceImportAndProduction()
    {
        await StandIn.SignInStatic();
        var (client, _, config) = await StandIn.SignInDi();
        var files = new StorageFileService(client);
        await Gets("StorageFile", "[{\"StorageFileID\":1}]", () => files.GetAllAsync());
        var pdf = new byte[] { 37, 80, 68, 70, 0, 255 };
        StandIn.Put("api/StorageFile/download/plan.pdf", pdf, contentType: "application/pdf");
        // The byte answer must come back from Get unchanged.
        Assert.Equal(pdf, await files.Get("plan.pdf"));
        Assert.Equal("GET", StandIn.Last("api/StorageFile/download/plan.pdf").Method);

        // Built from config alone, without the signed-in client, so its request carries no
        // Authorization header.
        var kontakt = new KontaktService(config);
        var anfrage = new KontaktAnfrageDTO();
        // On success Post returns the very instance it was given; a 400 answer makes it return
        // null.
        await Sends(false, "KontaktAnfrage", "POST", "{}", "{}", async () => await kontakt.Post(anfrage) == anfrage);
        StandIn.Put("api/KontaktAnfrage", "", 400);
        Assert.Null(await kontakt.Post(anfrage));

        var anzeige = new AnwesenheitsAnzeigeService(client);
        var settings = new AnwesenheitsanzeigeSettings();
        // Sync and async variants share one route and one answer.
        await Gets("Anwesenheitsanzeige/anwesenheit", "[{}]", async () => anzeige.GetAnwesenheit(), () => anzeige.GetAnwesenheitAsync());
        await Gets("Anwesenheitsanzeige/config", "{}", async () => anzeige.GetConfig(), () => anzeige.GetConfigAsync());
        await Sends("Anwesenheitsanzeige/config", "POST", "{}", "{}", async () => anzeige.SetConfig(settings), () => anzeige.SetConfigAsync(settings));

        var import = new ImportService(client);
        // The DI import service posts to lowercase import, the static repository below to Import.
        await Sends("import", "POST", "[{}]", "{}", () => import.ImportPersonalzeit(new() { new ImportBookings() }));
        await Sends("import/pausen", "POST", "[{}]", "{}", () => import.ImportPause(new() { new ImportPausen() }));
        // ImportPersonalzeitData answers with the Personalzeit list read from the response.
        await Sends("Import", "POST", "[{}]", JsonConvert.SerializeObject(new[] { new Personalzeit { PersonalzeitID = 8 } }),
            () => ImportRepository.Instance.ImportPersonalzeitData(new() { new ImportBookings() }));
        await Sends("Import/Pause", "POST", "[{}]", "[{}]", () => ImportRepository.Instance.ImportPauseData(new() { new ImportPausen() }));

        // The code goes out as a query parameter, not a route segment.
        await Gets("Produktions/byCode?code=4711", "{\"MitarbeiterID\":7}", () => ProduktionsRepository.Instance.GetMitarbeiterByCode("4711"));
        await Gets("Produktions/info?code=4711", "{}", () => ProduktionsRepository.Instance.GetMitarbeiterInformation("4711"));
    }
}
