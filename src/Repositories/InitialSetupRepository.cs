/*
 * Reads and writes the initial setup state as an InitialSetupDTO through the "InitialSetup" route,
 * as a singleton outside the generic repository base. Get issues a GET, and Set issues a POST with
 * the DTO as JSON. Each waits by checking Processed with loopDelay before it looks at the
 * response.
 */
using System;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// REST*API für die persistente Ausführung von Tasks/Jobs für die Initialisierung
    /// </summary>
    [Obsolete("Use InitialSetupRepository instead")]
    public class InitialSetupRepository : SingletonBase<InitialSetupRepository>
    {
        public async Task<InitialSetupDTO> Get()
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "InitialSetup"));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<InitialSetupDTO>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<bool> Set(InitialSetupDTO obj)
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "InitialSetup", Method.Post));
            rObj.RestRequest.AddJsonBody<InitialSetupDTO>(obj);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            // Set reports true whenever a response object exists; the reply's status and content
            // are not examined.
            return rObj.RestResponse != null;
        }
    }
}
