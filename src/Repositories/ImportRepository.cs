/*
 * Pushes bulk import data to the server as a singleton outside the generic repository base. Both
 * methods post a list as JSON to an "Import" route and wait on the RestObject's Processed flag
 * with loopDelay pauses. They deserialize the reply, or return null when no response object is
 * set.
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
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Models;

namespace ZeiterfassungSDK.Repositories
{
    public class ImportRepository : SingletonBase<ImportRepository>
    {
        public async Task<List<Personalzeit>> ImportPersonalzeitData(List<ImportBookings> importdata)
        {
            // Bookings go in as ImportBookings and come back as the Personalzeit records the
            // server built from them.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Import", Method.Post));
            rObj.RestRequest.AddJsonBody<List<ImportBookings>>(importdata);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<Personalzeit>>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<List<ImportPausen>> ImportPauseData(List<ImportPausen> importdata)
        {
            // Pauses are posted to "Import/Pause", and the reply is read as the same ImportPausen
            // type that was sent.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Import/Pause", Method.Post));
            rObj.RestRequest.AddJsonBody<List<ImportPausen>>(importdata);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<ImportPausen>>(rObj.RestResponse.Content);
            return null;
        }
    }
}
