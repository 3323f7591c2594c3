// Uses the library against a running server, such as the stand-in:
//   dotnet run --project example -- http://127.0.0.1:5080/ [user] [password]
using ZeiterfassungSDK.Authentication;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.DependencyInjection;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.DependencyInjection.Logic;
using ZeiterfassungSDK.DependencyInjection.Modules.Fehlzeits;
using ZeiterfassungSDK.DependencyInjection.Modules.User;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Repositories;

// Runs both client stacks against the server named on the command line. The static stack signs in
// through AuthenticationService, which stores the token in AuthenticationHelper.JWTToken, then
// creates a Buchungsgrund and reads it back through the queued repository singletons. The DI stack
// signs in through AuthenticationStateService. The AuthenticatedRestClient built on that state
// adds its session to each request, and PersonalzeitLogic starts a period with the Buchungsgrund
// read back. Configuration.API_ENDPOINT is set before the first static call because the auth and
// API routes are built from it. The exit code is 1 without a URL and 0 otherwise.
if (args.Length < 1)
{
    Console.WriteLine("usage: Example <server url> [user] [password]");
    return 1;
}
var url = args[0].EndsWith('/') ? args[0] : args[0] + "/";
// ElementAtOrDefault gives null past the end of args, so a missing user or password falls back to
// the defaults.
var credentials = new AuthenticateRequest { Username = args.ElementAtOrDefault(1) ?? "admin", Password = args.ElementAtOrDefault(2) ?? "admin123" };

// Static stack: sign in, then a Buchungsgrund through the request queue.
Configuration.API_ENDPOINT = url;
var login = await AuthenticationService.Instance.Authenticate(credentials);
Console.WriteLine(login is null ? "static sign-in refused" : $"static sign-in: MitarbeiterID {login.MitarbeiterID}");
var created = await BuchungsgrundRepository.Instance.Create(new Buchungsgrund());
Console.WriteLine($"created Buchungsgrund {created?.BuchungsgrundID}");
// Reads back only when Create gave an entity; otherwise read stays null.
var read = created is null ? null : await BuchungsgrundRepository.Instance.GetSingle(created.BuchungsgrundID);
Console.WriteLine($"read back Buchungsgrund {read?.BuchungsgrundID}");

// DI stack: sign in, start a working period and list the stored ones.
var config = new BaseUriConfiguration { BaseUri = url };
var state = new AuthenticationStateService(config);
// Session is read only after LoginAsync returned true, so it is non-null there.
Console.WriteLine(await state.LoginAsync(credentials) ? $"DI sign-in: MitarbeiterID {state.Session.MitarbeiterID}" : "DI sign-in refused");
var client = new AuthenticatedRestClient(config, state);
var personalzeitService = new PersonalzeitService(client);
var cache = new CacheLogic();
var logic = new PersonalzeitLogic(new FehlzeitService(client), config, cache, new BuchungsgrundService(client),
    personalzeitService, new MitarbeiterService(client, config), state);
await logic.Start(read);
// The cache is the same instance handed to the logic, so it shows what Start left behind; a null
// IsActive means the state is unknown.
Console.WriteLine($"started: running {cache.IsActive}, period {cache.ActivePze?.PersonalzeitID}");
// GetAllAsync gives null on failure; the empty list makes the loop print nothing in that case.
foreach (var period in await personalzeitService.GetAllAsync() ?? new List<Personalzeit>())
    Console.WriteLine($"period {period.PersonalzeitID}: employee {period.MitarbeiterID}, start {period.Start:g}, end {period.Ende:g}");
return 0;
