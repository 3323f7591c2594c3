/*
 * Calls the Monatsabschluss endpoints to read and set the stored Abschlussdatum and to check a
 * date against the abgeschlossen route. Each call is handed to RequestHandler and awaited by
 * polling Processed with the inherited loopDelay. The reply Content is then deserialized with
 * Newtonsoft.Json. Both Abschlussdatum calls set RequestTimeout to 1200000 on their RestObject,
 * while IsMonatAbgeschlossen leaves it at the RestObject default.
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

namespace ZeiterfassungSDK.Repositories
{
    public class MonatsabschlussRepository : RepositoryBase<MonatsabschlussRepository, int, Monatsabschluss>
    {
        public async Task<DateTime?> GetMonatsabschlussDatum()
        {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Monatsabschluss/GetAbschlussdatum", Method.Get));
            // Must be set before SendRequest so the handler sees the value when it processes the
            // request.
            rObj.RequestTimeout = 1200000;
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<DateTime>(rObj.RestResponse.Content);

            return null;
        }
        public async Task<DateTime?> SetAbschlussDatum(DateTime date)
        {
            // Sends the date in the URL path with no body and returns the DateTime contained in
            // the server's reply.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Monatsabschluss/SetAbschlussdatum/{date.ToZeiterfassungString()}", Method.Post));
            rObj.RequestTimeout = 1200000;
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<DateTime>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<bool> IsMonatAbgeschlossen(DateTime date)
        {
            // Uses POST with the date in the path and no body, and reads the reply as a bool.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Monatsabschluss/abgeschlossen/{date.ToZeiterfassungString()}", Method.Post));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<bool>(rObj.RestResponse.Content);

            // A missing response yields false, the same value as a false reply, so callers cannot
            // tell the two cases apart from the result.
            return false;
        }
    }
}
