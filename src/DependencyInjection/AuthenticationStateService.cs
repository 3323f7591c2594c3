/*
 * Holds the sign-in of one DI stack instance. It posts the credentials to BaseUri +
 * "auth/authenticate" and keeps the answer in the instance rather than in a static, so separate
 * instances hold separate sign-ins. AuthenticatedRestClient reads Session on every request, so a
 * new login takes effect on the next call without rebuilding clients.
 */
using System.Threading.Tasks;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.DependencyInjection.Conf;

namespace ZeiterfassungSDK.DependencyInjection
{
    /// <summary>
    /// The sign-in of the DI stack.
    /// </summary>
    public class AuthenticationStateService
    {
        private readonly BaseUriConfiguration _baseUriConfiguration;

        public AuthenticationStateService(BaseUriConfiguration baseUriConfiguration)
        {
            _baseUriConfiguration = baseUriConfiguration;
        }

        public AuthenticateResponse Session { get; private set; }

        public bool IsAuthenticated => Session != null;

        /// <summary>
        /// Keeps the answer as Session; a refused sign-in leaves no session.
        /// </summary>
        public async Task<bool> LoginAsync(AuthenticateRequest request)
        {
            // AuthUri is read at each call, so a BaseUri changed after construction applies to the
            // next login.
            using var client = new RestClient(_baseUriConfiguration.AuthUri, configureSerialization: x => x.UseNewtonsoftJson());
            var response = await client.ExecuteAsync<AuthenticateResponse>(new RestRequest("authenticate", Method.Post).AddJsonBody(request));
            // A refused login also clears an earlier session, and a successful answer with no body
            // leaves Session null as well.
            Session = response.IsSuccessful ? response.Data : null;
            return IsAuthenticated;
        }
    }
}
