// Plain stand-in of the time-recording backend, not a rebuild of it. It keeps everything in memory
// and answers every route by a few rules: sign-in and refresh against seed.json, the bearer and
// ApiKey check, collections of entities under /api/{Entity}, every other route as a stored
// document, and a log of the requests it received (GET /standin/requests).
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.IdentityModel.Tokens;

namespace ApiStandIn;

public static class StandInApp
{
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.ClearProviders();
        var app = builder.Build();
        app.Run(new StandInState(Seed.Load()).Handle);
        return app;
    }
}

public class Seed
{
    public List<SeedUser> Users { get; set; } = new();
    public string ApiKey { get; set; }
    public int TokenLifetimeSeconds { get; set; } = 3600;

    public static Seed Load() =>
        JsonSerializer.Deserialize<Seed>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
}

public class SeedUser
{
    public string Username { get; set; }
    public string Password { get; set; }
    public int MitarbeiterID { get; set; }
}

public class StandInState
{
    /// <summary>A stored answer; one with a Status was stored with X-StandIn-Status and stays fixed.</summary>
    private record Document(byte[] Body, string ContentType, int? Status);

    private readonly Seed _seed;
    private readonly object _gate = new();
    private readonly SymmetricSecurityKey _key = new(RandomNumberGenerator.GetBytes(32));
    private readonly Dictionary<string, DateTime> _tokens = new();
    private readonly Dictionary<string, SeedUser> _refreshTokens = new();
    private readonly Dictionary<string, SortedDictionary<int, JsonObject>> _collections = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, Document> _documents = new(StringComparer.OrdinalIgnoreCase);
    private readonly List<object> _requests = new();

    public StandInState(Seed seed) => _seed = seed;

    public async Task Handle(HttpContext context)
    {
        var request = context.Request;
        var path = request.Path.Value.TrimEnd('/');
        var route = path + request.QueryString.Value;
        using var buffer = new MemoryStream();
        await request.Body.CopyToAsync(buffer);
        var body = buffer.ToArray();

        (int Status, byte[] Body, string ContentType) answer;
        lock (_gate)
        {
            if (path.Equals("/standin/requests", StringComparison.OrdinalIgnoreCase))
                answer = (200, JsonSerializer.SerializeToUtf8Bytes(_requests), "application/json");
            else
            {
                _requests.Add(new
                {
                    request.Method,
                    Route = route,
                    Headers = request.Headers.ToDictionary(h => h.Key, h => h.Value.ToString()),
                    Body = Encoding.UTF8.GetString(body)
                });
                answer = Answer(request, path, route, body);
                Console.WriteLine($"{request.Method} {route} -> {answer.Status}");
            }
        }

        context.Response.StatusCode = answer.Status;
        if (answer.Body is { Length: > 0 })
        {
            context.Response.ContentType = answer.ContentType;
            await context.Response.Body.WriteAsync(answer.Body);
        }
    }

    private (int, byte[], string) Answer(HttpRequest request, string path, string route, byte[] body)
    {
        if (path.StartsWith("/auth/", StringComparison.OrdinalIgnoreCase))
            return SignIn(path, body);
        if (!Authorized(request))
            return (401, null, null);

        var method = request.Method.ToUpperInvariant();
        _documents.TryGetValue(route, out var document);
        var fixedStatus = request.Headers["X-StandIn-Status"].ToString();
        if (fixedStatus.Length > 0 && (method == "PUT" || method == "POST"))
        {
            _documents[route] = new Document(body, request.ContentType ?? "application/json", int.Parse(fixedStatus));
            return (200, body, request.ContentType);
        }
        if (document?.Status != null)
            return (document.Status.Value, document.Body, document.ContentType);

        var segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        if (segments.Length >= 2 && segments[0].Equals("api", StringComparison.OrdinalIgnoreCase))
        {
            var collectionAnswer = Collection(method, segments, body, document);
            if (collectionAnswer.HasValue)
                return collectionAnswer.Value;
        }

        if ((method == "PUT" || method == "POST") && body.Length > 0)
        {
            _documents[route] = new Document(body, request.ContentType ?? "application/json", null);
            return (200, body, request.ContentType);
        }
        if (document == null)
            return (404, null, null);
        if (method == "DELETE")
            _documents.Remove(route);
        return (200, document.Body, document.ContentType);
    }

    private bool Authorized(HttpRequest request)
    {
        var authorization = request.Headers.Authorization.ToString();
        if (authorization.StartsWith("Bearer", StringComparison.OrdinalIgnoreCase))
        {
            var token = authorization.Substring("Bearer".Length).Trim();
            if (!_tokens.TryGetValue(token, out var expires) || expires <= DateTime.UtcNow)
                return false;
        }
        return !request.Headers.ContainsKey("ApiKey") || request.Headers["ApiKey"] == _seed.ApiKey;
    }

    private (int, byte[], string)? Collection(string method, string[] segments, byte[] body, Document document)
    {
        var entity = segments[1];
        _collections.TryGetValue(entity, out var items);
        if (segments.Length == 2)
        {
            if (method == "POST" && Parse(body) is JsonObject created && Key(created, entity) is string key)
            {
                if (items == null)
                    _collections[entity] = items = new SortedDictionary<int, JsonObject>();
                var id = items.Count == 0 ? 1 : items.Keys.Max() + 1;
                created[key] = id;
                items[id] = created;
                return Json(created);
            }
            if (method == "GET" && document == null && items != null)
                return Json(new JsonArray(items.Values.Select(x => x.DeepClone()).ToArray()));
            return null;
        }
        if (segments.Length != 3 || items == null || !int.TryParse(segments[2], out var itemId))
            return null;

        switch (method)
        {
            case "GET":
                return items.TryGetValue(itemId, out var item) ? Json(item) : (404, null, null);
            case "DELETE":
                return items.Remove(itemId, out var removed) ? Json(removed) : (404, null, null);
            case "PUT":
                if (!items.ContainsKey(itemId))
                    return (404, null, null);
                if (Parse(body) is not JsonObject replaced)
                    return (400, null, null);
                if (Key(replaced, entity) is string replacedKey)
                    replaced[replacedKey] = itemId;
                items[itemId] = replaced;
                return Json(replaced);
            default:
                return null;
        }
    }

    private (int, byte[], string) SignIn(string path, byte[] body)
    {
        var json = Parse(body) as JsonObject;
        SeedUser user = null;
        if (path.Equals("/auth/authenticate", StringComparison.OrdinalIgnoreCase))
            user = _seed.Users.FirstOrDefault(u => u.Username == Text(json, "Username") && u.Password == Text(json, "Password"));
        else if (path.Equals("/auth/refresh-token", StringComparison.OrdinalIgnoreCase))
            _refreshTokens.TryGetValue(Text(json, "RefreshToken") ?? "", out user);
        if (user == null)
            return (400, Encoding.UTF8.GetBytes("{\"message\":\"Anmeldung fehlgeschlagen\"}"), "application/json");

        var expires = DateTime.UtcNow.AddSeconds(_seed.TokenLifetimeSeconds);
        var token = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(
            claims: new[] { new Claim("sub", user.Username), new Claim("jti", Guid.NewGuid().ToString()) },
            expires: expires,
            signingCredentials: new SigningCredentials(_key, SecurityAlgorithms.HmacSha256)));
        var refreshToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
        _tokens[token] = expires;
        _refreshTokens[refreshToken] = user;
        return Json(new JsonObject
        {
            ["MitarbeiterID"] = user.MitarbeiterID,
            ["JwtToken"] = token,
            ["RefreshToken"] = refreshToken
        });
    }

    private static JsonNode Parse(byte[] body)
    {
        try { return body.Length == 0 ? null : JsonNode.Parse(body); }
        catch (JsonException) { return null; }
    }

    private static string Key(JsonObject json, string entity) =>
        json.Select(p => p.Key).FirstOrDefault(k => k.Equals(entity + "ID", StringComparison.OrdinalIgnoreCase));

    private static string Text(JsonObject json, string name) =>
        json?.FirstOrDefault(p => p.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Value?.ToString();

    private static (int, byte[], string) Json(JsonNode node) =>
        (200, Encoding.UTF8.GetBytes(node.ToJsonString()), "application/json");
}
