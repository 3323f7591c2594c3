/*
 * Signs in and refreshes the token of the static stack. Each call builds a fresh RestClient on
 * Configuration.AuthURI, so the current API_ENDPOINT is read at call time. Both calls post a JSON
 * body, and a usable answer is stored in the static AuthenticationHelper.JWTToken. UpdateToken
 * takes its refresh token from that stored answer, so a sign-in must have stored one first.
 */
using System.Threading.Tasks;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;

namespace ZeiterfassungSDK.Authentication
{
    /// <summary>
    /// Signs in at Configuration.AuthURI and refreshes the held token.
    /// </summary>
    public class AuthenticationService : SingletonBase<AuthenticationService>
    {
        /// <summary>
        /// How UpdateToken ended: Other covers a missing refresh token as well as a refused or
        /// empty answer.
        /// </summary>
        public enum UpdateTokenStatus
        {
            Success,
            Timeout,
            Other
        }

        /// <summary>
        /// Newtonsoft serialization is used for both the request body and the answer.
        /// </summary>
        private static RestClient CreateClient()
        {
            return new RestClient(Configuration.AuthURI, configureSerialization: x => x.UseNewtonsoftJson());
        }

        /// <summary>
        /// Keeps the answer in AuthenticationHelper.JWTToken; null when the sign-in was refused.
        /// </summary>
        public async Task<AuthenticateResponse> Authenticate(AuthenticateRequest request)
        {
            using var client = CreateClient();
            var response = await client.ExecuteAsync<AuthenticateResponse>(new RestRequest("authenticate", Method.Post).AddJsonBody(request));
            // An empty body counts as refused as well, and JWTToken keeps its earlier value.
            if (!response.IsSuccessful || response.Data == null)
                return null;
            AuthenticationHelper.JWTToken = response.Data;
            return response.Data;
        }

        public async Task<UpdateTokenStatus> UpdateToken()
        {
            // The null-conditional yields null when nobody has signed in, which takes the Other
            // branch below.
            var refreshToken = AuthenticationHelper.JWTToken?.RefreshToken;
            if (string.IsNullOrEmpty(refreshToken))
                return UpdateTokenStatus.Other;

            var request = new RestRequest("refresh-token", Method.Post).AddJsonBody(new { RefreshToken = refreshToken });
            using var client = CreateClient();
            var response = await client.ExecuteAsync<AuthenticateResponse>(request);
            // A status of 0 means no HTTP answer arrived at all, such as after a network failure
            // or a timeout.
            if (response.StatusCode == 0)
                return UpdateTokenStatus.Timeout;
            // A refused refresh leaves the held JWTToken unchanged.
            if (!response.IsSuccessful || response.Data == null)
                return UpdateTokenStatus.Other;

            AuthenticationHelper.JWTToken = response.Data;
            return UpdateTokenStatus.Success;
        }
    }
}
