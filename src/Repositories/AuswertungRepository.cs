/*
 * Fetches one evaluation DTO for a date range from the Auswertung route. It follows the
 * send-then-poll pattern on the singleton base rather than a repository base.
 */
using System;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs.Administration;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Handler;


namespace ZeiterfassungSDK.Repositories {
    public class AuswertungRepository : SingletonBase<AuswertungRepository> {
        public async Task<AuswertungDTO?> Get(DateTime start, DateTime end) {
            // Both ends are cut to .Date first, so the time of day is dropped: 14:30 and 00:00 on
            // the same day produce the same route.
            var rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Auswertung/" + start.Date.ToZeiterfassungString(true) + "/" + end.Date.ToZeiterfassungString(true), Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<AuswertungDTO>(rObj.RestResponse!.Content!);
            }
            return default;
        }
    }
}
