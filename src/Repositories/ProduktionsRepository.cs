/*
 * Looks up Mitarbeiter data by a code string through the server's Produktions routes. Both methods
 * pass the code as a query parameter and deserialize the JSON reply, returning null when
 * RestResponse is null.
 */
using ZeiterfassungSDK.Core.Classes;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using RestSharp;
using ZeiterfassungSDK.Repositories;
using ZeiterfassungSDK.Entitys;
using Newtonsoft.Json;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Handler;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// Derives from SingletonBase rather than RepositoryBase, so none of the RepositoryBase members
    /// are part of this class.
    /// </summary>
    public class ProduktionsRepository : SingletonBase<ProduktionsRepository>
    {
        public async Task<Mitarbeiter> GetMitarbeiterByCode(string code)
        {
            var rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Produktions/byCode?code=" + code, Method.Get));

            RequestHandler.SendRequest(rObj);

            // Yields between checks of Processed with no upper limit, and reads the response only
            // after the flag is set.
            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null) return (JsonConvert.DeserializeObject<Mitarbeiter>(rObj.RestResponse.Content));

            return null;
        }

        /// <summary>
        /// Uses the same route pattern as GetMitarbeiterByCode but calls info and yields a
        /// MitarbeiterProduktionsDTO instead of the Mitarbeiter entity.
        /// </summary>
        public async Task<MitarbeiterProduktionsDTO> GetMitarbeiterInformation(string code)
        {
            var rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Produktions/info?code=" + code, Method.Get));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null) return (JsonConvert.DeserializeObject<MitarbeiterProduktionsDTO>(rObj.RestResponse.Content));

            return null;
        }
    }
}
