/*
 * Reads and changes MitarbeiterTagesplanZuordnung data through three endpoints, each sent through
 * RequestHandler and awaited by polling Processed with the inherited loopDelay. GetByDate returns
 * SchichtplanDTO items for one date, or null without a response. Assign and Remove both POST a
 * list of SchichtplanRequest and return nothing.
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
using ZeiterfassungSDK.RequestObjects;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Extentions;

namespace ZeiterfassungSDK.Repositories
{
    public class MitarbeiterTagesplanZuordnungRepository : RepositoryBase<MitarbeiterTagesplanZuordnungRepository, int, MitarbeiterTagesplanZuordnung>
    {
        public async Task<List<SchichtplanDTO>> GetByDate(DateTime datum)
        {
            // The date goes into the path through ToZeiterfassungString, so it must already be the
            // date meant; no time zone or day adjustment is made here.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}MitarbeiterTagesplanZuordnung/ByDate/{datum.ToZeiterfassungString()}", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<SchichtplanDTO>>(rObj.RestResponse.Content);
            return null;
        }
        /// <summary>
        /// Assign and Remove differ only in their route. Both POST the whole list as one JSON body
        /// and neither reads the response, so the caller learns nothing about success or about
        /// individual entries.
        /// </summary>
        public async Task Assign(List<SchichtplanRequest> requests)
        {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}MitarbeiterTagesplanZuordnung/Assign", Method.Post));
            rObj.RestRequest.AddJsonBody(requests);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
        }

        public async Task Remove(List<SchichtplanRequest> requests)
        {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}MitarbeiterTagesplanZuordnung/Remove", Method.Post));
            rObj.RestRequest.AddJsonBody(requests);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
        }
    }
}
