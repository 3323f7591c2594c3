/*
 * Sends month-result requests to the API's Monatsergebnis routes. Each async method builds a
 * RestRequest under Configuration.API_ROUTE, wraps it in a RestObject and hands it to
 * RequestHandler.SendRequest. It then polls the object's Processed flag, waiting loopDelay each
 * round, until the handler marks it done. A non-null RestResponse counts as an answer: the POST
 * calls report it as true, and the view call deserializes its Content. Without a response they
 * return false or null.
 */
using System;
using System.Collections.Generic;

using System.Threading.Tasks;

using RestSharp;
using Newtonsoft.Json;

using ZeiterfassungSDK;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Classes;

namespace ZeiterfassungSDK.Repositories
{
    public class MonatsergebnisRepository : ZeiterfassungSDK.Core.Classes.RepositoryBase<MonatsergebnisRepository, Int32, Monatsergebnis>
    {
        public async Task<bool> PostBerechneMonatsergebnis(Int32 MitarbeiterID, DateTime date)
        {
            RestRequest request = new RestRequest($"{ Configuration.API_ROUTE }Monatsergebnis/BerechneMonatsergebnis/{MitarbeiterID}/{ date.ToZeiterfassungString(false) }", Method.Post);
            RestObject rObj = new RestObject(request, false);
            // 20 * 60 * 1000 = 1,200,000, which is twenty minutes if read as milliseconds; the
            // other calls in this document set no timeout.
            rObj.RequestTimeout = 20 * 60 * 1000;
            RequestHandler.SendRequest(rObj);

            // The method returns only after Processed is true, so a request that never completes
            // keeps this loop running.
            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            return rObj.RestResponse != null;
            
        }

        /// <summary>
        /// Same call without the MitarbeiterID segment, so the route ends at the formatted date.
        /// </summary>
        public async Task<bool> PostBerechneMonatsergebnis(DateTime date)
        {
            RestRequest request = new RestRequest(Configuration.API_ROUTE + "Monatsergebnis/BerechneMonatsergebnis/" + date.ToZeiterfassungString(false), Method.Post);
            RestObject rObj = new RestObject(request, false);
            rObj.RequestTimeout = 20 * 60 * 1000;
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            return rObj.RestResponse != null;
            
        }

        public async Task<List<VerwaltungMonatsergebnisDTO>> GetMonatsergebnisViewVerwaltung(DateTime date)
        {
            RestRequest request = new RestRequest(Configuration.API_ROUTE + "Monatsergebnis/view/verwaltung/" + date.ToZeiterfassungString(false), Method.Get);
            RestObject rObj = new RestObject(request, false);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            // Only a missing response skips deserializing and yields null; any response that is
            // present has its Content parsed as a list.
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<VerwaltungMonatsergebnisDTO>>(rObj.RestResponse.Content);
            return null;
            
        }
        /// <summary>
        /// Synchronous wrapper that blocks the caller until the async call finishes. The call runs on
        /// the thread pool, so a blocked UI thread is not needed to finish it.
        /// </summary>
        public List<VerwaltungMonatsergebnisDTO> GetMonatsergebnisViewVerwaltungReport(DateTime date)
        {
            Task<List<VerwaltungMonatsergebnisDTO>> _task = Task.Run(() => GetMonatsergebnisViewVerwaltung(date));
            // If the async call faults, Wait throws an AggregateException wrapping the error;
            // otherwise Result is already available.
            _task.Wait();
            return _task.Result;
        }
    }

}
