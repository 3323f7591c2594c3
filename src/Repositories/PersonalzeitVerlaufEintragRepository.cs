/*
 * Client calls for the server's PersonalzeitVerlaufEintrag routes: two reads that return DTOs, and
 * two POSTs that accept or decline one entry by its ID. Every method follows the same path. It
 * builds a RestObject around a RestRequest whose URL starts at Configuration.API_ROUTE and hands
 * it to RequestHandler.SendRequest. It then polls Processed with Task.Delay(loopDelay) until the
 * flag is true and reads RestResponse. A null RestResponse becomes null or false; otherwise the
 * response Content is deserialized with Newtonsoft.Json.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.Repositories
{
    public class PersonalzeitVerlaufEintragRepository : RepositoryBase<PersonalzeitVerlaufEintragRepository, int, PersonalzeitVerlaufEintrag>
    {
        public async Task<PersonalzeitVerlaufDTO> GetDTOByPersonalzeit(int PersonalzeitID)
        {
            // The route segment comes from typeof(PersonalzeitVerlaufEintrag).Name, so renaming
            // that class changes the URL the server must answer.
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{typeof(PersonalzeitVerlaufEintrag).Name}/dto/{PersonalzeitID}", Method.Get));

            RequestHandler.SendRequest(rObj);

            // This loop has no timeout of its own; it ends only once Processed turns true, so the
            // result is never read before that flag is set.
            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
            {
                return JsonConvert.DeserializeObject<PersonalzeitVerlaufDTO>(rObj.RestResponse.Content);
            }
            return null;
        }

        public async Task<List<PersonalzeitVerlaufEintragV2DTO>> GetDTOByMonth(DateTime date)
        {
            // The date enters the path through ToZeiterfassungString with false, while the Start
            // and Schnellerfassung calls pass true.
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{typeof(PersonalzeitVerlaufEintrag).Name}/GetDTOByMonth/{date.ToZeiterfassungString(false)}", Method.Get));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
            {
                return JsonConvert.DeserializeObject<List<PersonalzeitVerlaufEintragV2DTO>>(rObj.RestResponse.Content);
            }
            return null;
        }

        public async Task<bool> Accept(int PersonalzeitVerlaufEintragID)
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{typeof(PersonalzeitVerlaufEintrag).Name}/accept", Method.Post));
            // The ID is sent as a bare JSON number in the body, not wrapped in an object.
            rObj.RestRequest.AddBody(PersonalzeitVerlaufEintragID, "application/json");
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            // True means only that a response object came back; neither status code nor body is
            // inspected here.
            return rObj.RestResponse != null;
        }

        public async Task<bool> Decline(int PersonalzeitVerlaufEintragID)
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{typeof(PersonalzeitVerlaufEintrag).Name}/decline", Method.Post));
            rObj.RestRequest.AddBody(PersonalzeitVerlaufEintragID, "application/json");
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            return rObj.RestResponse != null;
        }
    }
}
