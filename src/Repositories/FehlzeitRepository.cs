/*
 * Extends the int-keyed Fehlzeit repository with bulk and view calls for absences. Each method
 * builds a RestRequest under Configuration.API_ROUTE, attaches a JSON body where needed and passes
 * the RestObject to RequestHandler.SendRequest. It then waits in a loop on Processed with
 * loopDelay pauses. Dates become path segments through ToZeiterfassungString, and results are
 * deserialized from the response Content. A null RestResponse yields null, or false for
 * DeleteMany.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.Repositories
{
    public class FehlzeitRepository : RepositoryBase<FehlzeitRepository, int, Fehlzeit>   
    {
        /// <summary>
        /// Gibt alle  FehlzeitenDTO für ein bestimmtes Datum (00:00:00.0000) für alle MitarbeiterFehlzeitenDTO zurück
        /// </summary>
        public async Task<List<MitarbeiterFehlzeitenDTO>> GetMonatsergebnisViewVerwaltung(DateTime date)
        {
            // The date is formatted with ToZeiterfassungString(false), like the month routes of
            // the Kalender and LizenzLog repositories, while the calendar view below passes true.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE+"Fehlzeit/view/verwaltung/" + date.ToZeiterfassungString(false)));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<MitarbeiterFehlzeitenDTO>>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<List<Fehlzeit>> CreateMany(List<FehlzeitDate> obj)
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Fehlzeit/many", Method.Post));
            // The server receives FehlzeitDate items but answers with full Fehlzeit records, which
            // this method returns.
            rObj.RestRequest.AddJsonBody<List<FehlzeitDate>>(obj);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<Fehlzeit>>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<bool> DeleteMany(List<Fehlzeit> Fehlzeits)
        {
            // The entries go in the JSON body.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Fehlzeit/many", Method.Delete));
            rObj.RestRequest.AddJsonBody<List<Fehlzeit>>(Fehlzeits);

            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            // True only tells that some response arrived; neither its status nor its content is
            // read.
            return rObj.RestResponse != null;
        }

        public async Task<UrlaubDTO> GetUrlaubData(DateTime Start, DateTime End)
        {
            // Start and End are both formatted with true and joined by a slash into two path
            // segments, so the URL always carries start first, then end.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Fehlzeit/view/calendar/" + Start.ToZeiterfassungString(true) + "/" + End.ToZeiterfassungString(true)));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<UrlaubDTO>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<List<Fehlzeit>> GetAllByYear(int year)
        {
            // typeof(Fehlzeit).Name supplies "Fehlzeit", giving API_ROUTE + "Fehlzeit/ByYear/"
            // followed by the year as a plain integer.
            RestObject rObj = new RestObject(new RestRequest(string.Format("{0}{1}/ByYear/{2}", Configuration.API_ROUTE, typeof(Fehlzeit).Name, year)));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<Fehlzeit>>(rObj.RestResponse.Content);
            return null;
        }
    }
}
