/*
 * Gives derived services the RestClient of the given AuthenticatedRestClient, so they share its
 * token handling.
 */
using RestSharp;

namespace ZeiterfassungSDK.DependencyInjection.Base
{
    public class AuthenticatedServiceBase
    {
        public AuthenticatedServiceBase(AuthenticatedRestClient client)
        {
            RestClient = client.Client;
        }

        protected RestClient RestClient { get; }
    }
}
