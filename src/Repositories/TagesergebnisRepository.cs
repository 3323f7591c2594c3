/*
 * Sends three kinds of Tagesergebnis call for one Mitarbeiter and date. Each builds its route from
 * MitarbeiterID and the date formatted with ToZeiterfassungString(false). A POST to
 * BerechneTagesergebnis and a GET from view/verwaltung both return a VerwaltungTagesergebnisDTO
 * list. A GET from view/druck returns VerwaltungTagesergebnisDruckDTO items with a longer request
 * timeout. Each call returns null when RestResponse is null.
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

namespace ZeiterfassungSDK.Repositories
{
    public class TagesergebnisRepository : RepositoryBase<TagesergebnisRepository, int, Tagesergebnis>
    {
        /// <summary>
        /// This POST carries no body; both inputs travel in the path, and the reply is deserialized
        /// as a list of results.
        /// </summary>
        public async Task<List<VerwaltungTagesergebnisDTO>> PostBerechneTagesergebnis(int MitarbeiterID, DateTime date)
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Tagesergebnis/BerechneTagesergebnis/{MitarbeiterID}/{date.ToZeiterfassungString(false)}", Method.Post));
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
            {
                return JsonConvert.DeserializeObject<List<VerwaltungTagesergebnisDTO>>(rObj.RestResponse.Content);
            }
            return null;
        }

        public async Task<List<VerwaltungTagesergebnisDTO>> GetTagesergebnisViewVerwaltung(int MitarbeiterID, DateTime date)
        {
            // Uses the same route parameters and result type as the BerechneTagesergebnis call,
            // but fetches with GET from view/verwaltung.
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Tagesergebnis/view/verwaltung/{MitarbeiterID}/{date.ToZeiterfassungString(false)}", Method.Get));
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
            {
                return JsonConvert.DeserializeObject<List<VerwaltungTagesergebnisDTO>>(rObj.RestResponse.Content);
            }
            return null;
        }

        public async Task<List<VerwaltungTagesergebnisDruckDTO>> GetTagesergebnisDruckVerwaltung(int MitarbeiterID, DateTime date)
        {
            // No Method argument is given, so RestSharp sends a GET. RequestTimeout is set on the
            // RestObject here, while the other two calls keep its default.
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Tagesergebnis/view/druck/{MitarbeiterID}/{date.ToZeiterfassungString(false)}"))
            {
                RequestTimeout = 120000 //2min generierung
            };
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            // Null comes back either when RestResponse is null or when the body deserializes to
            // null.
            if (rObj.RestResponse != null)
            {
                return JsonConvert.DeserializeObject<List<VerwaltungTagesergebnisDruckDTO>>(rObj.RestResponse.Content);
            }
            return null;
        }
    }
}
