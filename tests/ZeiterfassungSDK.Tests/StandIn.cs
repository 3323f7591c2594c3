/*
 * Runs one in-process backend for the whole test run and gives the tests their handles on it. Url
 * starts it lazily on first use, Put fixes what a route answers, and Requests and Last read back
 * what was sent. The two sign-ins prepare the static and the dependency-injected client stacks.
 * Route answers and the request log are shared by every test, so test parallelization is switched
 * off for the assembly.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using ZeiterfassungSDK.Authentication;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.DependencyInjection;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.Handler;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ZeiterfassungSDK.Tests;

/// <summary>
/// The backend stand-in, started once in-process on a free loopback port for the test run, and
/// the sign-ins the tests start from.
/// </summary>
public static class StandIn
{
    public record Logged(string Method, string Route, Dictionary<string, string> Headers, string Body);

    /// <summary>
    /// Port 0 lets the OS choose a free port. The server starts synchronously on the first access
    /// to Url, and the address it actually bound is read back with a trailing slash so routes can
    /// be appended.
    /// </summary>
    private static readonly Lazy<string> url = new(() =>
    {
        var app = ApiStandIn.StandInApp.Build(new[] { "--urls", "http://127.0.0.1:0" });
        app.StartAsync().GetAwaiter().GetResult();
        return app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First() + "/";
    });
    private static readonly HttpClient http = new();

    public static string Url => url.Value;

    /// <summary>A loopback address where nothing listens.</summary>
    public static string Unreachable
    {
        get
        {
            // Binding port 0 and stopping at once yields a port with no listener, so requests to
            // it fail to connect.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return $"http://127.0.0.1:{port}/";
        }
    }

    public static AuthenticateRequest SeedUser => new() { Username = "admin", Password = "admin123" };

    /// <summary>Fixes the answer of a route, for every method, until it is put again.</summary>
    public static void Put(string route, object body, int status = 200, string contentType = "application/json")
    {
        // Bytes pass unchanged, a string goes as UTF-8 text and anything else as JSON, so the
        // string "null" makes the route answer a JSON null.
        var content = body as byte[] ?? Encoding.UTF8.GetBytes(body as string ?? JsonConvert.SerializeObject(body));
        var request = new HttpRequestMessage(HttpMethod.Put, Url + route) { Content = new ByteArrayContent(content) };
        request.Content.Headers.ContentType = new(contentType);
        request.Headers.Add("X-StandIn-Status", status.ToString());
        http.Send(request).EnsureSuccessStatusCode();
    }

    public static List<Logged> Requests() =>
        JsonConvert.DeserializeObject<List<Logged>>(http.GetStringAsync(Url + "standin/requests").Result)!;

    /// <summary>The last request sent to the route (path and query, case ignored).</summary>
    public static Logged Last(string route) =>
        Requests().LastOrDefault(x => x.Route.Equals("/" + route, StringComparison.OrdinalIgnoreCase))
        ?? throw new Xunit.Sdk.XunitException("nothing was sent to " + route);

    public static async Task SignInStatic()
    {
        Configuration.API_ENDPOINT = Url;
        RequestHandler.ApiKey = null;
        Assert.NotNull(await AuthenticationService.Instance.Authenticate(SeedUser));
    }

    /// <summary>
    /// Login always runs against Url and BaseUri switches only afterwards. Because the state and
    /// the client share one config object, the returned client holds a valid token but targets
    /// baseUri.
    /// </summary>
    public static async Task<(AuthenticatedRestClient Client, AuthenticationStateService State, BaseUriConfiguration Config)> SignInDi(string baseUri = null)
    {
        var config = new BaseUriConfiguration { BaseUri = Url };
        var state = new AuthenticationStateService(config);
        Assert.True(await state.LoginAsync(SeedUser));
        config.BaseUri = baseUri ?? Url;
        return (new AuthenticatedRestClient(config, state), state, config);
    }
}
