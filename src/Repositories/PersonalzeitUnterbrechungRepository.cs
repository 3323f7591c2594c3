/*
 * Calls the API's auto route for PersonalzeitUnterbrechung. AutoPause posts with no body, polls
 * the RestObject until the handler sets Processed, and returns the deserialized
 * PersonalzeitUnterbrechung, or null when no response arrived.
 */
using System;

using ZeiterfassungSDK.Entitys;

using RestSharp;
using ZeiterfassungSDK.Handler;

using Newtonsoft.Json;
using ZeiterfassungSDK.Classes;
using System.Threading.Tasks;

namespace ZeiterfassungSDK.Repositories
{
    public class PersonalzeitUnterbrechungRepository : ZeiterfassungSDK.Core.Classes.RepositoryBase<PersonalzeitUnterbrechungRepository, Int32, PersonalzeitUnterbrechung>
    {
        public async Task<PersonalzeitUnterbrechung> AutoPause()
        {
            // typeof(...).Name makes the route API_ROUTE + "PersonalzeitUnterbrechung/auto";
            // nothing is added as a body.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(PersonalzeitUnterbrechung).Name + "/auto", Method.Post), false);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<PersonalzeitUnterbrechung>(rObj.RestResponse.Content);
            return null;
        }
    }
}
