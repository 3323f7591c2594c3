/*
 * Posts a MehrarbeitfreigabeRequest to Tagesdaten/mehrarbeitfreigabe and reports whether a
 * response object came back.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.Repositories
{
    public class TagesdatenRepository : RepositoryBase<TagesdatenRepository, int, Tagesdaten>
    {
        public async Task<bool> Mehrarbeitfreigabe(MehrarbeitfreigabeRequest obj)
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Tagesdaten/mehrarbeitfreigabe", Method.Post));
            // AddJsonBody serializes the request object as the JSON body of the POST.
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            // Any non-null RestResponse counts as true, whatever its status code.
            return rObj.RestResponse != null;
        }
    }
}
