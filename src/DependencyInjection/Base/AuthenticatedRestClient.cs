using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Serializers.NewtonsoftJson;
using ZeiterfassungSDK.DependencyInjection.Conf;

namespace ZeiterfassungSDK.DependencyInjection.Base
{
    /// <summary>
    /// A client on the API route that sends the session's token with every request, an empty one
    /// when nobody is signed in.
    /// </summary>
    public class AuthenticatedRestClient : IAuthenticator
    {
        private readonly AuthenticationStateService _authenticationStateService;

        public AuthenticatedRestClient(BaseUriConfiguration baseUriConfiguration, AuthenticationStateService authenticationStateService)
        {
            _authenticationStateService = authenticationStateService;
            Client = new RestClient(new RestClientOptions(baseUriConfiguration.ApiUri) { Authenticator = this },
                configureSerialization: x => x.UseNewtonsoftJson());
        }

        public RestClient Client { get; }

        public ValueTask Authenticate(IRestClient client, RestRequest request, CancellationToken cancellationToken)
        {
            request.AddOrUpdateHeader("Authorization", $"Bearer {_authenticationStateService.Session?.JwtToken}");
            return ValueTask.CompletedTask;
        }
    }
}
