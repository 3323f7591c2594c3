/*
 * Loads the list of license options through a plain RestClient that the class builds itself from
 * the configured API address. That client uses Newtonsoft.Json for serialization, and the class
 * does not go through the AuthenticatedRestClient the other services receive.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.DependencyInjection.Modules.Umbuchungschluesels;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Verwaltung
{
    public class LizenzOptionService
    {
        RestClient _client;

        public LizenzOptionService(BaseUriConfiguration baseUriConfiguration)
        {
            _client = new RestClient(new RestClientOptions(baseUriConfiguration.ApiUri),
                configureSerialization: s => s.UseNewtonsoftJson(), useClientFactory: false);
        }

        public async Task<List<LizenzOption>> GetAll()
        {
            var req = new RestRequest("lizenzoption", Method.Get);
            var res = await _client.ExecuteAsync<List<LizenzOption>>(req);
            // An unsuccessful response yields null instead of an exception, so callers must check
            // for null.
            return res.IsSuccessful ? res.Data : null;

        }
    }
}
