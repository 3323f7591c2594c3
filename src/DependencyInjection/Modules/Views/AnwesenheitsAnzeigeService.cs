/*
 * Reads the presence list, and reads or writes the presence-display settings, through the
 * inherited authenticated client. Each of the three operations exists as a blocking and an
 * awaitable method with the same route and verb, so both methods of a pair must change together.
 * Reads return null on any unsuccessful response. Writes return only the success flag.
 */
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.Models;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Views
{
    public class AnwesenheitsAnzeigeService : AuthenticatedServiceBase
    {
        public AnwesenheitsAnzeigeService(AuthenticatedRestClient client) : base(client)
        {

        }

        public List<Anwesenheit> GetAnwesenheit()
        {
            var req = new RestRequest("Anwesenheitsanzeige/anwesenheit", Method.Get);

            var res = RestClient.Execute<List<Anwesenheit>>(req);

            // Null here stands for every kind of failure, from a transport error to an error
            // status, so callers cannot tell these cases apart from the result.
            if (!res.IsSuccessful)
            {
                return null;
            }

            return res.Data;
        }

        public async Task<List<Anwesenheit>> GetAnwesenheitAsync()
        {
            var req = new RestRequest("Anwesenheitsanzeige/anwesenheit", Method.Get);

            var res = await RestClient.ExecuteAsync<List<Anwesenheit>>(req);

            if (!res.IsSuccessful)
            {
                return null;
            }

            return res.Data;
        }

        public AnwesenheitsanzeigeSettings GetConfig()
        {
            var req = new RestRequest("Anwesenheitsanzeige/config", Method.Get);

            var res = RestClient.Execute<AnwesenheitsanzeigeSettings>(req);

            if (!res.IsSuccessful)
            {
                return null;
            }

            return res.Data;
        }

        public async Task<AnwesenheitsanzeigeSettings> GetConfigAsync()
        {
            var req = new RestRequest("Anwesenheitsanzeige/config", Method.Get);

            var res = await RestClient.ExecuteAsync<AnwesenheitsanzeigeSettings>(req);

            if (!res.IsSuccessful)
            {
                return null;
            }

            return res.Data;
        }

        /// <summary>
        /// The settings are posted as JSON to the same route the getters read with GET, and the
        /// response body is ignored.
        /// </summary>
        public bool SetConfig(AnwesenheitsanzeigeSettings config)
        {
            var req = new RestRequest("Anwesenheitsanzeige/config", Method.Post);

            req.AddJsonBody(config);

            var res =  RestClient.Execute(req);

            return res.IsSuccessful;

        }

        public async Task<bool> SetConfigAsync(AnwesenheitsanzeigeSettings config)
        {
            var req = new RestRequest("Anwesenheitsanzeige/config", Method.Post);

            req.AddJsonBody(config);

            var res = await RestClient.ExecuteAsync(req);

            return res.IsSuccessful;

        }

    }
}
