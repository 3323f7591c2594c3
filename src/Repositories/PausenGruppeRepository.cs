/*
 * Creates and changes PausenGruppe records from a PausenGruppeRequest, which is sent as the JSON
 * body. Both methods send through RequestHandler, poll Processed every loopDelay and deserialize
 * the response Content into a PausenGruppe. They return null when no response was set.
 */
using System;

using ZeiterfassungSDK.Entitys;

using RestSharp;
using ZeiterfassungSDK.Handler;

using Newtonsoft.Json;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.RequestObjects;
using System.Threading.Tasks;

namespace ZeiterfassungSDK.Repositories
{
    public class PausenGruppeRepository : ZeiterfassungSDK.Core.Classes.RepositoryBase<PausenGruppeRepository, Int32, PausenGruppe>
    {
        public async Task<PausenGruppe> Create(PausenGruppeRequest req)
        {

            // Create posts to the "request" sub-route rather than the entity root, so the body is
            // a PausenGruppeRequest, not a PausenGruppe.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "PausenGruppe/request", Method.Post), false);
            rObj.RestRequest.AddJsonBody(req);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<PausenGruppe>(rObj.RestResponse.Content);
            else
                return null;
            
        }

        public async Task<PausenGruppe> Modify(Int32 key, PausenGruppeRequest req)
        {
            // A PUT with the key in the path: key 3 gives PausenGruppe/request/3, and the request
            // object is the body.
            RestObject rObj = new RestObject(new RestRequest(string.Format("{0}PausenGruppe/request/{1}", Configuration.API_ROUTE, key), Method.Put), false);
            rObj.RestRequest.AddJsonBody(req);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<PausenGruppe>(rObj.RestResponse.Content);
            else
                return null;
            
        }
    }
}
