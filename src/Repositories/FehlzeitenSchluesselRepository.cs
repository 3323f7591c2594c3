/*
 * Extends the int-keyed FehlzeitenSchluessel repository with one call that lists the absence keys
 * which can be applied for. It sends a GET to "FehlzeitenSchluessel/beantragbar" and checks
 * Processed with loopDelay until the handler is done. It returns the deserialized list, or null
 * without a response.
 */
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Entitys;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;

namespace ZeiterfassungSDK.Repositories
{
    public class FehlzeitenSchluesselRepository : RepositoryBase<FehlzeitenSchluesselRepository, int, FehlzeitenSchluessel>
    {
        /// <summary>
        /// Gibt alle 'Fehlzeit' zurück die beantragt werden können
        /// </summary>
        public async Task<List<FehlzeitenSchluessel>> GetBeantragbar()
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "FehlzeitenSchluessel/beantragbar"));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<FehlzeitenSchluessel>>(rObj.RestResponse.Content);
            return null;
        }
    }
}
