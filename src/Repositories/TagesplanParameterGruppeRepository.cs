/*
 * Creates and updates TagesplanParameterGruppe records from a TagesplanParameterGruppeRequest.
 * Create posts to TagesplanParameterGruppe/request, and Modify puts to request/{key}. Each returns
 * the entity the server sends back, or null when RestResponse is null.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.Repositories
{
    public class TagesplanParameterGruppeRepository : RepositoryBase<TagesplanParameterGruppeRepository, int, TagesplanParameterGruppe>
    {
        public async Task<TagesplanParameterGruppe> Create(TagesplanParameterGruppeRequest req)
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}TagesplanParameterGruppe/request", Method.Post));

            // The request object, not the entity, is the JSON body; the reply is then read as the
            // entity.
            rObj.RestRequest.AddJsonBody(req);

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
            {
                return JsonConvert.DeserializeObject<TagesplanParameterGruppe>(rObj.RestResponse.Content);
            }
            return null;
        }

        public async Task<TagesplanParameterGruppe> Modify(int key, TagesplanParameterGruppeRequest req)
        {
            // The key travels only in the path and so selects the record to change, while the body
            // carries the request values.
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}TagesplanParameterGruppe/request/{key}", Method.Put));

            rObj.RestRequest.AddJsonBody(req);

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
            {
                return JsonConvert.DeserializeObject<TagesplanParameterGruppe>(rObj.RestResponse.Content);
            }
            return null;
        }
    }
}
