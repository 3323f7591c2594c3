/*
 * Adds configuration views and a change call to the int-keyed Konfiguration repository, working
 * with KonfigurationDTO rather than the entity. Every method builds a RestRequest under
 * Configuration.API_ROUTE, hands the RestObject to RequestHandler.SendRequest and checks Processed
 * with loopDelay. It then deserializes the response Content, giving null when no response object
 * is set.
 */
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Repositories;

namespace ZeiterfassungSDK.Repositories
{
    public class KonfigurationRepository : RepositoryBase<KonfigurationRepository, int, Konfiguration>
    {
        public async Task<List<KonfigurationDTO>> GetAllViewComplete()
        {
            // Reads every configuration entry from "Konfiguration/view/complete", whereas
            // GetAllViewCategory narrows the same view to one option category.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Konfiguration/view/complete"));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<KonfigurationDTO>>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<List<KonfigurationDTO>> GetAllViewCategory(int KonfigurationOptionKategorieID)
        {
            // The category ID is the last path segment, so 3 gives
            // "Konfiguration/view/category/3".
            RestObject rObj = new RestObject(new RestRequest(string.Format("{0}Konfiguration/view/category/{1}", Configuration.API_ROUTE, KonfigurationOptionKategorieID)));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<KonfigurationDTO>>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<KonfigurationDTO> ChangeConfig(KonfigurationDTO obj)
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Konfiguration/change", Method.Post));
            // AddJsonBody is called without a type argument, so KonfigurationDTO is inferred from
            // the parameter, and the DTO as the server returns it is what the caller gets back.
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<KonfigurationDTO>(rObj.RestResponse.Content);
            return null;
        }
    }
}
