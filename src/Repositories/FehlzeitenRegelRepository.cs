/*
 * Adds create and modify calls for absence rules to the "FehlzeitenRegel/request" route, taking a
 * FehlzeitenRegelRequest instead of the entity itself. Both serialize the request as JSON and wait
 * by checking Processed with loopDelay. Each returns the FehlzeitenRegel the server sends back, or
 * null when no response object is set.
 */
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Entitys;
using System;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.Repositories
{
    public class FehlzeitenRegelRepository : RepositoryBase<FehlzeitenRegelRepository, int, FehlzeitenRegel>
    {
        /// <summary>
        /// Create a new Record in the Database
        /// </summary>
        public async Task<FehlzeitenRegel> Create(FehlzeitenRegelRequest req)
        {
            // The request object is the POST body, and what comes back is the rule as the server
            // answers it.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "FehlzeitenRegel/request", Method.Post));
            rObj.RestRequest.AddJsonBody<FehlzeitenRegelRequest>(req);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<FehlzeitenRegel>(rObj.RestResponse.Content);
            return null;
        }
        /// <summary>
        /// Change a Record in the Database
        /// </summary>
        public async Task<FehlzeitenRegel> Modify(int key, FehlzeitenRegelRequest req)
        {
            // The key goes into the path after "request/", so key 7 gives
            // "FehlzeitenRegel/request/7", and the same body type as Create is sent with PUT.
            RestObject rObj = new RestObject(new RestRequest(string.Format("{0}FehlzeitenRegel/request/{1}", Configuration.API_ROUTE, key), Method.Put));
            rObj.RestRequest.AddJsonBody<FehlzeitenRegelRequest>(req);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<FehlzeitenRegel>(rObj.RestResponse.Content);
            return null;
        }
    }
}
