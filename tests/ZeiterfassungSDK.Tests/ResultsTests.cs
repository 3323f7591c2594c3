/*
 * Checks the day and month results, month closing, payroll export, tenant, licence and
 * configuration calls on both the static repositories and the DI services. Canned answers are
 * registered with StandIn.Put. Most checks compare the exact tail of StandIn's request log, as
 * formatted by ResultsSent.Last, so the number and order of requests each method sends are part of
 * what is tested. ResultsSent.Crud checks a repository's base CRUD the same way. The monthly test
 * also reads the request handler's queue by reflection to check the timeout each call sets.
 */
using System.Reflection;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.DependencyInjection.Modules.Monatsabschluesse;
using ZeiterfassungSDK.DependencyInjection.Modules.Verwaltung;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.Repositories;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.Tests;

internal static class ResultsSent
{
    /// <summary>The last n requests as "METHOD /route body".</summary>
    public static string[] Last(int n) =>
        StandIn.Requests().TakeLast(n).Select(x => $"{x.Method} {x.Route}{(x.Body.Length > 0 ? " " + x.Body : "")}").ToArray();

    /// <summary>Create, read, modify, list and delete through the base CRUD of one repository.</summary>
    public static async Task Crud<TRepo, T>(RepositoryBase<TRepo, int, T> repo, string route) where TRepo : class, new() where T : class, new()
    {
        // The key property is found by convention, type name plus ID; Device gives DeviceID. For a
        // type without it, GetProperty gives null and Key throws a NullReferenceException.
        var id = typeof(T).GetProperty(typeof(T).Name + "ID")!;
        int Key(T x) => (int)id.GetValue(x)!;
        // The key is assigned when the record is created, so it must be positive.
        var key = Key(await repo.Create(new T()));
        Assert.True(key > 0);
        Assert.Equal(key, Key(await repo.GetSingle(key)));
        Assert.Equal(key, Key(await repo.Modify(key, new T())));
        Assert.Contains(await repo.GetAll(), x => Key(x) == key);
        Assert.True(await repo.Delete(key));
        // The read after deletion gives null but is still a GET on the item route, as the last of
        // the six expected lines shows.
        Assert.Null(await repo.GetSingle(key));
        // The route is passed separately because it need not equal the type name. The expected
        // bodies are a fresh instance whose key is still 0, and the six lines must be the last six
        // requests, so nothing else may run in between.
        var item = $"/api/{route}/{key}";
        Assert.Equal(new[] { $"POST /api/{route} {{\"{typeof(T).Name}ID\":0}}", $"GET {item}", $"PUT {item} {{\"{typeof(T).Name}ID\":0}}",
            $"GET /api/{route}", $"DELETE {item}", $"GET {item}" }, Last(6));
    }
}

public class ResultsDailyTests
{
    /// <summary>
    /// One day result as the server sends it; its minutes, lists and account times are the input
    /// for every derived value Check asserts.
    /// </summary>
    private const string Day = "[{\"TagesergebnisID\":7,\"MitarbeiterID\":3,\"TagesdatenID\":9,\"Sollzeit\":480,\"Istzeit\":510," +
        "\"Personalzeits\":[{},{},{},{},{},{}],\"PersonalzeitsNichtGewertet\":[{},{}]," +
        "\"PersonalzeitUnterbrechungs\":[{\"Dauer\":15},{\"Dauer\":20}],\"TagesergebnisKontos\":[{\"Zeit\":30},{\"Zeit\":-10}]}]";

    /// <summary>
    /// Check asserts the derived values of the one day. Sollzeit 480 reads 8,00 in industrial hours
    /// and Istzeit 510 reads 8:30. Breaks of 15 + 20 = 35 minutes read 0,58 and 0:35, and the
    /// account times 30 and -10 sum to 20.
    /// </summary>
    private static void Check(List<VerwaltungTagesergebnisDTO> days)
    {
        var d = Assert.Single(days);
        Assert.Equal((7, 3, true, 4, "+4"), (d.TagesergebnisID, d.MitarbeiterID, d.IsOverridden, d.AdditionalTimes, d.AdditionalTimesStr));
        Assert.Equal(("8,00", "8:30", "0,58", "0:35", 20), (d.SollzeitIndustrie.ToString(), d.IstzeitZeitspanne.ToString(),
            d.UnterbrechungenIndustrie.ToString(), d.UnterbrechungenZeitspanne.ToString(), d.SumTagesergebnisKontos));
    }

    [Fact]
    public async Task DailyResultsOnBothStacks()
    {
        await StandIn.SignInStatic();
        var day = new DateTime(2031, 3, 5, 14, 30, 0);
        var pdf = new byte[] { 0x25, 0x50, 0x44, 0x46, 1, 2 };
        // Both calls answer the same JSON so Check applies to either; the routes hold employee 3
        // and only the year and month of the day.
        foreach (var call in new[] { "BerechneTagesergebnis", "view/verwaltung" })
            StandIn.Put($"api/Tagesergebnis/{call}/3/2031-3", Day);
        StandIn.Put("api/Tagesergebnis/view/druck/3/2031-3", "[{},{}]");
        // The PDF route uses the full date, 2031-3-5, and answers raw bytes with a PDF content
        // type, which the DI service must return unchanged.
        StandIn.Put("api/Tagesergebnis/view/pdf/3/2031-3-5", pdf, 200, "application/pdf");
        StandIn.Put("api/Auswertung/2031-3-1/2031-3-31", "{}");

        var repo = TagesergebnisRepository.Instance;
        Check(await repo.PostBerechneTagesergebnis(3, day));
        Check(await repo.GetTagesergebnisViewVerwaltung(3, day));
        Assert.Equal(2, (await repo.GetTagesergebnisDruckVerwaltung(3, day)).Count);
        Assert.True(await TagesdatenRepository.Instance.Mehrarbeitfreigabe(new MehrarbeitfreigabeRequest()));
        // The evaluation range is sent as dates only; the times 8:00 and 23:00 do not appear in
        // the route.
        Assert.NotNull(await AuswertungRepository.Instance.Get(new DateTime(2031, 3, 1, 8, 0, 0), new DateTime(2031, 3, 31, 23, 0, 0)));
        // The static stack posts to BerechneTagesergebnis and reads the views with GET, one
        // request per call.
        Assert.Equal(new[] { "POST /api/Tagesergebnis/BerechneTagesergebnis/3/2031-3", "GET /api/Tagesergebnis/view/verwaltung/3/2031-3",
            "GET /api/Tagesergebnis/view/druck/3/2031-3", "POST /api/Tagesdaten/mehrarbeitfreigabe {}", "GET /api/Auswertung/2031-3-1/2031-3-31" }, ResultsSent.Last(5));

        // The DI stack's sync and async variants send the same request, so each route appears
        // twice in a row below.
        var (client, _, _) = await StandIn.SignInDi();
        var service = new TagesergebnisService(client);
        Check(await service.BerechneTagesergebnisAsync(3, day));
        Check(service.BerechneTagesergebnis(3, day));
        Check(await service.GetTagesergebnisViewVerwaltungAsync(3, day));
        Check(service.GetTagesergebnisViewVerwaltung(3, day));
        Assert.Equal(pdf, await service.GetPdfByMitarbeiterAsync(3, day));
        Assert.True(await new TagesdatenService(client).Mehrarbeitfreigabe(new MehrarbeitfreigabeRequest()));
        const string berechne = "POST /api/Tagesergebnis/BerechneTagesergebnis/3/2031-3", view = "GET /api/Tagesergebnis/view/verwaltung/3/2031-3";
        Assert.Equal(new[] { berechne, berechne, view, view, "GET /api/Tagesergebnis/view/pdf/3/2031-3-5", "POST /api/Tagesdaten/mehrarbeitfreigabe {}" },
            ResultsSent.Last(6));
    }
}

public class ResultsMonthlyTests
{
    private static readonly DateTime Month = new(2031, 4, 30);

    /// <summary>A UI thread's context while that thread is blocked: what is posted to it never runs.</summary>
    private sealed class BlockedUiContext : SynchronizationContext
    {
        /// <summary>
        /// Dropping every posted callback means that any synchronous call waiting for a
        /// continuation on this context would never finish.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) { }
    }

    /// <summary>
    /// Answers the three closing routes with the given HTTP status: 200 for the success path, 500
    /// for the failure test.
    /// </summary>
    private static void FixClosing(int status)
    {
        StandIn.Put("api/Monatsabschluss/abgeschlossen/2031-4-30", "true", status);
        StandIn.Put("api/Monatsabschluss/GetAbschlussdatum", "\"2031-03-31T00:00:00\"", status);
        StandIn.Put("api/Monatsabschluss/SetAbschlussdatum/2031-4-30", "\"2031-04-30T00:00:00\"", status);
    }

    [Fact]
    public async Task MonthlyResultsAndClosingOnBothStacks()
    {
        await StandIn.SignInStatic();
        var report = new byte[] { 0x25, 0x50, 0x44, 0x46, 9 };
        // The two recalculation routes answer true and the view list answers two empty items.
        foreach (var route in new[] { "BerechneMonatsergebnis/3/2031-4", "BerechneMonatsergebnis/2031-4", "view/verwaltung/2031-4" })
            StandIn.Put("api/Monatsergebnis/" + route, route.StartsWith("view") ? "[{},{}]" : "true");
        StandIn.Put("api/Monatsergebnis/view/verwaltung/3/2031-4-30", "{}");
        StandIn.Put("api/Monatsergebnis/KontoInformationen", "{\"ApiMitarbeiterKontoID\":5}");
        // The report is raw bytes, which the DI service must hand back as they are.
        StandIn.Put("api/Monatsergebnis/view/report/2031-4-30", report, 200, "application/pdf");
        FixClosing(200);

        // The queued request of each call, as the handler holds it while the answer comes in.
        var queue = typeof(RequestHandler).GetProperty("Objects", BindingFlags.NonPublic | BindingFlags.Static)!;
        var timeouts = new List<TimeSpan?>();
        // RequestFinished fires once per request. The handler reads the Timeout of the first
        // queued RestObject, so it assumes the finishing request is still first in the handler's
        // queue at that moment.
        RequestFinishedEventHandler finished = () => timeouts.Add(((List<RestObject>)queue.GetValue(null)!)[0].RestRequest.Timeout);
        RequestHandler.RequestFinished += finished;
        try
        {
            var repo = MonatsergebnisRepository.Instance;
            Assert.True(await repo.PostBerechneMonatsergebnis(3, Month));
            Assert.True(await repo.PostBerechneMonatsergebnis(Month));
            Assert.Equal(2, (await repo.GetMonatsergebnisViewVerwaltung(Month)).Count);
            // called on a UI thread, whose context runs nothing while the call blocks it
            List<VerwaltungMonatsergebnisDTO> viewReport = null;
            // The report call runs on its own thread with BlockedUiContext installed. If it waited
            // for anything posted to that context, the thread would hang and Join would fail after
            // 10 seconds.
            var ui = new Thread(() => { SynchronizationContext.SetSynchronizationContext(new BlockedUiContext()); viewReport = repo.GetMonatsergebnisViewVerwaltungReport(Month); }) { IsBackground = true };
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(10)));
            Assert.Equal(2, viewReport.Count);
            var closing = MonatsabschlussRepository.Instance;
            Assert.True(await closing.IsMonatAbgeschlossen(Month));
            Assert.Equal(new DateTime(2031, 3, 31), await closing.GetMonatsabschlussDatum());
            // SetAbschlussDatum answers the date it set, here the end of April.
            Assert.Equal(Month, await closing.SetAbschlussDatum(Month));
        }
        finally
        {
            // Unsubscribing in finally stops the static event from collecting timeouts of later
            // tests, even when an assertion fails.
            RequestHandler.RequestFinished -= finished;
        }
        var twenty = TimeSpan.FromMinutes(20);
        // There is one timeout per request, in order. Both recalculations and the two
        // Abschlussdatum calls get 20 minutes; the two view reads and the closed-month check set
        // none.
        Assert.Equal(new TimeSpan?[] { twenty, twenty, null, null, null, twenty, twenty }, timeouts);
        // The report read uses the same route as the list view, and on this stack the closed-month
        // check is a POST.
        Assert.Equal(new[] { "POST /api/Monatsergebnis/BerechneMonatsergebnis/3/2031-4", "POST /api/Monatsergebnis/BerechneMonatsergebnis/2031-4",
            "GET /api/Monatsergebnis/view/verwaltung/2031-4", "GET /api/Monatsergebnis/view/verwaltung/2031-4",
            "POST /api/Monatsabschluss/abgeschlossen/2031-4-30", "GET /api/Monatsabschluss/GetAbschlussdatum",
            "POST /api/Monatsabschluss/SetAbschlussdatum/2031-4-30" }, ResultsSent.Last(7));

        var (client, _, _) = await StandIn.SignInDi();
        var service = new MonatsergebnisService(client);
        Assert.Equal(5, (await service.GetMitarbeiterKontoInfos()).ApiMitarbeiterKontoID);
        Assert.Equal(2, (await service.GetMonatsergebnisViewVerwaltung(Month)).Count);
        // Six calls lead to only five expected requests: the call with a null employee returns a
        // non-null result without sending anything, while employee 3 uses the route with the full
        // date.
        Assert.NotNull(await service.GetMonatsergebnisViewVerwaltung(3, Month));
        Assert.NotNull(await service.GetMonatsergebnisViewVerwaltung(null, Month));
        Assert.True(await service.PostBerechneMonatsergebnis(Month));
        Assert.Equal(report, await service.GetMonatsergebnisViewVerwaltungPDF(Month));
        Assert.Equal(new[] { "GET /api/Monatsergebnis/KontoInformationen", "GET /api/Monatsergebnis/view/verwaltung/2031-4",
            "GET /api/Monatsergebnis/view/verwaltung/3/2031-4-30", "POST /api/Monatsergebnis/BerechneMonatsergebnis/2031-4",
            "GET /api/Monatsergebnis/view/report/2031-4-30" }, ResultsSent.Last(5));

        var abschluss = new MonatsabschlussService(client);
        // On the DI stack the closed-month check is a GET in both variants, and only the setters
        // post.
        Assert.Equal((true, true), (abschluss.IsMonatAbgeschlossen(Month), await abschluss.IsMonatAbgeschlossenAsync(Month)));
        Assert.Equal(new DateTime(2031, 3, 31), abschluss.GetMonatsabschlussDatum());
        Assert.Equal(new DateTime(2031, 3, 31), await abschluss.GetMonatsabschlussDatumAsync());
        Assert.Equal(Month, abschluss.SetMonatsabschlussDatum(Month));
        Assert.Equal(Month, await abschluss.SetMonatsabschlussDatumAsync(Month));
        Assert.Equal(new[] { "GET", "GET", "GET", "GET", "POST", "POST" }, ResultsSent.Last(6).Select(x => x.Split(' ')[0]));
    }

    [Fact]
    public async Task FailedClosingCallsAnswerNull()
    {
        await StandIn.SignInStatic();
        // With status 500 on every closing route, each closing call on both stacks answers null
        // rather than a value or an exception.
        FixClosing(500);
        Assert.Null(await MonatsabschlussRepository.Instance.GetMonatsabschlussDatum());
        Assert.Null(await MonatsabschlussRepository.Instance.SetAbschlussDatum(Month));

        var (client, _, _) = await StandIn.SignInDi();
        var service = new MonatsabschlussService(client);
        Assert.Null(service.IsMonatAbgeschlossen(Month));
        Assert.Null(await service.IsMonatAbgeschlossenAsync(Month));
        Assert.Null(service.GetMonatsabschlussDatum());
        Assert.Null(await service.GetMonatsabschlussDatumAsync());
        Assert.Null(service.SetMonatsabschlussDatum(Month));
        Assert.Null(await service.SetMonatsabschlussDatumAsync(Month));
    }
}

public class ResultsPayrollTests
{
    [Fact]
    public async Task PayrollExportOnBothStacks()
    {
        await StandIn.SignInStatic();
        var month = new DateTime(2031, 4, 30);
        foreach (var (route, answer) in new[] { ("DatevProfil/requestDTO/4", "{}"), ("DatevProfil/lohnart", "{}"),
            ("Lohnart/BySystem/2", "[{\"LohnartID\":8}]"), ("LohnartExportKonfiguration/BySystem/1", "[{\"LohnartExportKonfigurationID\":6}]") })
            StandIn.Put("api/" + route, answer);
        StandIn.Put("api/Datev/v2/export/monatsergebnis/1/2031-4-30", new byte[] { 7, 7 }, 200, "application/octet-stream");

        var datev = DatevRepository.Instance;
        Assert.True(await datev.SetConfig(new KonfigurationExportDatevSettings()));
        Assert.NotNull(await datev.GetConfig());
        var profil = DatevProfilRepository.Instance;
        Assert.NotNull(await profil.GetRequestDTOByProfilIDAsync(4));
        Assert.NotNull(await profil.CreateDatevProfilRequestAsync(new DatevProfilRequest()));
        Assert.NotNull(await profil.UpdateDatevProfilRequestAsync(4, new DatevProfilRequest()));
        // Profile deletes send DELETE with the entity as body: the profile goes to its ID route,
        // the wage-type link to the lohnart route.
        Assert.True(await profil.DeleteDatevProfilRequestByProfilAsync(4, new DatevProfil { DatevProfilID = 4 }));
        Assert.True(await profil.DeleteProfilLohnartenAsync(new DatevProfilLohnarten { DatevProfilLohnartenID = 6 }));
        // ExportSystem is sent as its number: Lexware gives BySystem/2 and DatevLuG below gives
        // BySystem/1.
        Assert.Equal(8, Assert.Single(await LohnartRepository.Instance.GetAllBySystem(ExportSystem.Lexware)).LohnartID);
        var konfiguration = LohnartExportKonfigurationRepository.Instance;
        Assert.Equal(6, Assert.Single(await konfiguration.GetAllBySystem(ExportSystem.DatevLuG)).LohnartExportKonfigurationID);
        Assert.True(await konfiguration.Set(new List<LohnartExportKonfigurationDTO> { new(), new() }));
        Assert.Equal(new[] { "POST /api/Datev/config {}", "GET /api/Datev/config", "GET /api/DatevProfil/requestDTO/4",
            "POST /api/DatevProfil/request {}", "PUT /api/DatevProfil/request/4 {}", "DELETE /api/DatevProfil/request/4 {\"DatevProfilID\":4}",
            "DELETE /api/DatevProfil/lohnart {\"DatevProfilLohnartenID\":6}", "GET /api/Lohnart/BySystem/2",
            "GET /api/LohnartExportKonfiguration/BySystem/1", "POST /api/LohnartExportKonfiguration/set [{},{}]" }, ResultsSent.Last(10));

        // Lexware gives a .csv, the other systems a .dat; a later export of the month replaces the file.
        foreach (var (system, extension) in new[] { (ExportSystem.Lexware, ".csv"), (ExportSystem.DatevLodas, ".dat") })
        {
            // The static export reads the route with year and month and returns the path of the
            // file it wrote to the temp folder, named after the month with an extension chosen by
            // system.
            var route = $"api/Datev/export/monatsergebnis/{(int)system}/2031-4";
            var path = Path.Combine(Path.GetTempPath(), "Zeiterfassung_Export_2031-4" + extension);
            try
            {
                // Two exports of different length go to one file. Reading back exactly the shorter
                // second array shows the file was replaced, not appended to or left holding old
                // bytes.
                foreach (var bytes in new[] { new byte[] { 1, 2, 3, 4, 5 }, new byte[] { 9, 8 } })
                {
                    StandIn.Put(route, bytes, 200, "application/octet-stream");
                    Assert.Equal(path, await datev.ExportMonatsergebnis(month, system));
                    Assert.Equal(bytes, File.ReadAllBytes(path));
                    Assert.Equal("GET", StandIn.Last(route).Method);
                }
            }
            finally
            {
                // Deleting in finally keeps the temp file from carrying over into later runs.
                File.Delete(path);
            }
        }

        await ResultsSent.Crud(LohnartDatevLodasRepository.Instance, "LohnartDatevLodas");
        // The LuG wage types use the LohnartDatev route, not their type name, which is why Crud
        // takes the route separately.
        await ResultsSent.Crud(LohnartDatevLuGRepository.Instance, "LohnartDatev");

        var (client, _, _) = await StandIn.SignInDi();
        // The DI service uses the v2 route with the full date and returns the bytes instead of
        // writing a file.
        Assert.Equal(new byte[] { 7, 7 }, await new DatevService(client).ExportMonatsergebnis(month, ExportSystem.DatevLuG));
        Assert.Equal("GET", StandIn.Last("api/Datev/v2/export/monatsergebnis/1/2031-4-30").Method);
    }
}

public class ResultsTenantTests
{
    [Fact]
    public async Task TenantsLicencesAndConfiguration()
    {
        await StandIn.SignInStatic();
        // Canned answers for the routes that must return data. Lizenz Modify, ChangeConfig and the
        // InitialSetup calls get no canned answer, yet the test expects success from them.
        foreach (var (route, answer) in new[] { ("Mandant/request", "{\"MandantID\":11}"), ("Mandant/MandatenAnlage", "{\"MandantID\":12}"),
            ("Mandant/13", "{}"), ("Lizenz/GetAllLizenzen", "[{\"LizenzID\":1}]"), ("Lizenz/limits", "{\"LizenzenAktuellID\":2}"),
            ("Lizenz/limits/ma", "25"), ("Lizenz/limits/maegm", "{\"LizenzenMitarbeiterEgmID\":3}"),
            ("Lizenz/limits/modules", "{\"Urlaub\":true,\"Auftrag\":false}"), ("LizenzLog/all/2031-4", "[{},{}]"),
            ("lizenzoption", "[{\"LizenzOptionID\":4}]"), ("Konfiguration/view/complete", "[{},{},{}]"), ("Konfiguration/view/category/5", "[{}]") })
            StandIn.Put("api/" + route, answer);

        var mandant = MandantRepository.Instance;
        Assert.Equal(11, (await mandant.Create(new MandantRequest())).MandantID);
        // MantantenAnlage posts to MandatenAnlage, and MantantenDelete sends DELETE to the
        // tenant's ID route, answered with {}.
        Assert.Equal(12, (await mandant.MantantenAnlage(new MandantRequest())).MandantID);
        Assert.True(await mandant.MantantenDelete(13));
        var lizenz = LizenzRepository.Instance;
        Assert.Equal(1, Assert.Single(await lizenz.GetAllLizenzen()).LizenzID);
        // Modify sends the whole licence list as one PUT body to api/Lizenz.
        Assert.True(await lizenz.Modify(new List<Lizenz> { new() { LizenzID = 1 } }));
        Assert.Equal(2, (await lizenz.GetLimits()).LizenzenAktuellID);
        Assert.Equal(25, await lizenz.GetLimitsMitarbeiters());
        Assert.Equal(3, (await lizenz.GetLimitsMitarbeiterEgm()).LizenzenMitarbeiterEgmID);
        // The module limits come back as a name-to-flag dictionary.
        Assert.Equal(new Dictionary<string, bool> { ["Urlaub"] = true, ["Auftrag"] = false }, await lizenz.GetLimitsModules());
        Assert.Equal(2, (await LizenzLogRepository.Instance.GetAll(new DateTime(2031, 4, 30))).Count);
        var konfiguration = KonfigurationRepository.Instance;
        Assert.Equal(3, (await konfiguration.GetAllViewComplete()).Count);
        Assert.Single(await konfiguration.GetAllViewCategory(5));
        Assert.NotNull(await konfiguration.ChangeConfig(new KonfigurationDTO()));
        Assert.True(await InitialSetupRepository.Instance.Set(new InitialSetupDTO()));
        Assert.NotNull(await InitialSetupRepository.Instance.Get());
        Assert.Equal(new[] { "POST /api/Mandant/request {}", "POST /api/Mandant/MandatenAnlage {}", "DELETE /api/Mandant/13",
            "GET /api/Lizenz/GetAllLizenzen", "PUT /api/Lizenz [{\"LizenzID\":1}]", "GET /api/Lizenz/limits", "GET /api/Lizenz/limits/ma",
            "GET /api/Lizenz/limits/maegm", "GET /api/Lizenz/limits/modules", "GET /api/LizenzLog/all/2031-4",
            "GET /api/Konfiguration/view/complete", "GET /api/Konfiguration/view/category/5", "POST /api/Konfiguration/change {}",
            "POST /api/InitialSetup {}", "GET /api/InitialSetup" }, ResultsSent.Last(15));

        // This service is built from the base URI alone, not the signed-in client, and its
        // recorded request carries no Authorization header.
        Assert.Equal(4, Assert.Single(await new LizenzOptionService(new BaseUriConfiguration { BaseUri = StandIn.Url }).GetAll()).LizenzOptionID);
        Assert.False(StandIn.Last("api/lizenzoption").Headers.ContainsKey("Authorization"));
    }

    [Fact]
    public async Task BaseCrudOfTheConfigurationRepositories()
    {
        await StandIn.SignInStatic();
        // These six repositories are checked only through their base CRUD, each with a route equal
        // to its entity type name.
        await ResultsSent.Crud(KonfigurationOptionRepository.Instance, "KonfigurationOption");
        await ResultsSent.Crud(KonfigurationOptionKategorieRepository.Instance, "KonfigurationOptionKategorie");
        await ResultsSent.Crud(RefreshTokenRepository.Instance, "RefreshToken");
        await ResultsSent.Crud(SonderProgrammierungRepository.Instance, "SonderProgrammierung");
        await ResultsSent.Crud(MonatsumbuchungRepository.Instance, "Monatsumbuchung");
        await ResultsSent.Crud(DeviceRepository.Instance, "Device");
    }
}
