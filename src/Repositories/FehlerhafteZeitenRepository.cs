/*
 * Fetches reworked time entries from the FehlerhafteZeiten endpoint as a singleton without the
 * generic repository base. The single call sends a GET through RequestHandler and waits by
 * checking Processed with the inherited loopDelay. It then deserializes the content, or returns
 * null when no response object is set.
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
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// Repository für /api/FehlerhafteZeiten
    /// </summary>
    public class FehlerhafteZeitenRepository : SingletonBase<FehlerhafteZeitenRepository>
    {
        /// <summary>
        /// Gibt überarbeite Zeiteinträge als List<FehlerhafteZeitenDTO> zurück
        /// </summary>
        public async Task<List<FehlerhafteZeitenDTO>> Get()
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "FehlerhafteZeiten", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            // An empty JSON array gives an empty list, not null.
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<FehlerhafteZeitenDTO>>(rObj.RestResponse.Content);
            return null;
        }
    }
}
