/*
 * Generic CRUD calls of the DI stack. Routes are relative to the shared client's ApiUri, and the
 * client's authenticator adds the bearer token to each request. Unlike RepositoryBase, these calls
 * are not queued; they await RestSharp directly and deserialize through its Newtonsoft serializer.
 * Derived services may override GetEndpointName to change the route.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;

namespace ZeiterfassungSDK.DependencyInjection.Base
{
    /// <summary>
    /// The generic CRUD calls on the route GetEndpointName gives; each gives null (false for
    /// DeleteAsync) when the call fails.
    /// </summary>
    public class AuthenticatedCrudServiceBase<T, TKey> : AuthenticatedServiceBase where T : class
    {
        /// <summary>
        /// Services built from the same AuthenticatedRestClient share its one RestClient.
        /// </summary>
        public AuthenticatedCrudServiceBase(AuthenticatedRestClient client) : base(client)
        {
        }

        /// <summary>
        /// By default the route is the type name exactly as written, for example "Personalzeit" for
        /// T = Personalzeit.
        /// </summary>
        protected virtual string GetEndpointName() => typeof(T).Name;

        protected string EndpointRoute => GetEndpointName();

        public async Task<List<T>> GetAllAsync()
        {
            var response = await RestClient.ExecuteAsync<List<T>>(new RestRequest(EndpointRoute));
            // Any non-success status gives null; so does a successful answer whose body doesn't
            // deserialize.
            return response.IsSuccessful ? response.Data : null;
        }

        public async Task<T> GetAsync(TKey key)
        {
            var response = await RestClient.ExecuteAsync<T>(new RestRequest($"{EndpointRoute}/{key}"));
            return response.IsSuccessful ? response.Data : default;
        }

        public async Task<T> CreateAsync(T obj)
        {
            var response = await RestClient.ExecuteAsync<T>(new RestRequest(EndpointRoute, Method.Post).AddJsonBody(obj));
            return response.IsSuccessful ? response.Data : default;
        }

        public async Task<T> ModifyAsync(T obj, TKey key)
        {
            var response = await RestClient.ExecuteAsync<T>(new RestRequest($"{EndpointRoute}/{key}", Method.Put).AddJsonBody(obj));
            return response.IsSuccessful ? response.Data : default;
        }

        public async Task<bool> DeleteAsync(T obj, TKey key)
        {
            var response = await RestClient.ExecuteAsync(new RestRequest($"{EndpointRoute}/{key}", Method.Delete));
            // No body is read; the success flag alone decides the result.
            return response.IsSuccessful;
        }
    }
}
