/*
 * Adds holiday calendar calls to the int-keyed Kalender repository. Each method wraps a
 * RestRequest under Configuration.API_ROUTE in a RestObject, passes it to
 * RequestHandler.SendRequest and waits in a loop on Processed with loopDelay pauses. Generate
 * posts a holiday list for one year, and GenerateDefaultV2 sends year, country and state as query
 * parameters. GetFeiertagsByMonth reads an int array for a month.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;
using Newtonsoft.Json;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.RequestObjects;
using ZeiterfassungSDK.Extentions;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// Repository, um jahres konsistent einen Kalender mit Feiertagen zu speichern
    /// </summary>
    public class KalenderRepository : RepositoryBase<KalenderRepository, int, Kalender>
    {
        /// <summary>
        /// Erstellt anhand der Feiertage ein Kalender
        /// </summary>
        public async Task<List<Kalender>> Generate(List<Feiertag> obj, int year)
        {
            // The year is a path segment and the holidays are the JSON body; the generated
            // Kalender records come back as a list.
            RestObject rObj = new RestObject(new RestRequest(string.Format("{0}Kalender/generate/{1}", Configuration.API_ROUTE, year), Method.Post));
            rObj.RestRequest.AddJsonBody<List<Feiertag>>(obj);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<Kalender>>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<bool> GenerateDefaultV2(int year, string country, string state)
        {
            RestRequest restRequest = new RestRequest(Configuration.API_ROUTE + "Kalender/v2/generate", Method.Post);
            // The inputs travel as query parameters, so the call reaches
            // "Kalender/v2/generate?year=...&country=...&state=..." with no body added.
            restRequest.AddQueryParameter("year", year);
            restRequest.AddQueryParameter("country", country);
            restRequest.AddQueryParameter("state", state);

            RestObject rObj = new RestObject(restRequest);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            // A missing response (any answer but 200 or 201) gives false.
            return rObj.RestResponse != null && rObj.RestResponse.IsSuccessful;
        }

        public async Task<int[]> GetFeiertagsByMonth(DateTime month)
        {
            // typeof(Kalender).Name gives "Kalender", and the month is formatted with
            // ToZeiterfassungString(false) after "/Feiertags/byMonth/".
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(Kalender).Name + "/Feiertags/byMonth/"+month.ToZeiterfassungString(false)));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<int[]>(rObj.RestResponse.Content);
            return null;
        }
    }
}
