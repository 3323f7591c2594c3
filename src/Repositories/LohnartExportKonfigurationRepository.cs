/*
 * Reads and writes Lohnart export configurations through the REST API, grouped by export system.
 * Each method builds a request on Configuration.API_ROUTE, passes it to
 * RequestHandler.SendRequest, then polls the request object's Processed flag every loopDelay. When
 * RestResponse is null, the method returns null or false.
 */
using Newtonsoft.Json;
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Handler;

namespace ZeiterfassungSDK.Repositories
{
    public class LohnartExportKonfigurationRepository : RepositoryBase<LohnartExportKonfigurationRepository, int, LohnartExportKonfiguration>
    {
        public async Task<List<LohnartExportKonfiguration>> GetAllBySystem(ExportSystem system)
        {
            // The enum is cast so its integer value goes into the route, for example BySystem/2
            // rather than the member name.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(LohnartExportKonfiguration).Name + $"/BySystem/{(int)system}", Method.Get));

            RequestHandler.SendRequest(rObj);

            // SendRequest returns before the response is ready, so this loop ends only when
            // Processed is set.
            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<LohnartExportKonfiguration>>(rObj.RestResponse.Content);
            else
                return null;
        }

        public async Task<bool> Set(List<LohnartExportKonfigurationDTO> objs)
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(LohnartExportKonfiguration).Name + "/set", Method.Post));

            rObj.RestRequest.AddJsonBody(objs);

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            // True means a response object arrived; the HTTP status code is not inspected here.
            return rObj.RestResponse != null;
        }
    }

}
