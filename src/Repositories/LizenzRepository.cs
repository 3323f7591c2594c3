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
using ZeiterfassungSDK.Models;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// Repository class for managing Lizenz entities.
    /// </summary>
    public class LizenzRepository : RepositoryBase<LizenzRepository, int, Lizenz>
    {
        /// <summary>
        /// Retrieves all Lizenz entities asynchronously.
        /// </summary>
        /// <returns>A task that represents the asynchronous operation. The task result contains the list of Lizenz entities.</returns>
        public async Task<List<Lizenz>> GetAllLizenzen()
        {
            // The route is built from the type name plus the method name, so renaming either the
            // Lizenz class or this method changes the URL the request goes to.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(Lizenz).Name + "/" + nameof(GetAllLizenzen), Method.Get));

            RequestHandler.SendRequest(rObj);

            // SendRequest only queues the request; this loop polls Processed every loopDelay until
            // the handler has finished with it, so the method never returns before a response or
            // failure is recorded.
            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            // A null RestResponse is returned to the caller as null rather than an empty list, so
            // callers must check for null before iterating.
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<Lizenz>>(rObj.RestResponse.Content);
            else
                return null;
        }


        /// <summary>
        /// Modifies a list of Lizenz entities asynchronously.
        /// </summary>
        /// <param name="list">The list of Lizenz entities to modify.</param>
        /// <returns>A task that represents the asynchronous operation. The task result indicates whether the modification was successful.</returns>
        public async Task<bool> Modify(List<Lizenz> list)
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + nameof(Lizenz), Method.Put));

            // The whole list goes out in one PUT body, so an empty list still sends a request.
            rObj.RestRequest.AddJsonBody(list);

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            // Success here means only that a response object exists; the HTTP status code is not
            // checked, so an error response from the server still yields true.
            return rObj.RestResponse != null;
        }

        /// <summary>
        /// Retrieves the limits of Lizenz entities asynchronously.
        /// </summary>
        /// <returns>A task that represents the asynchronous operation. The task result contains the current Lizenz limits.</returns>
        public async Task<LizenzenAktuell> GetLimits()
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(Lizenz).Name + "/limits", Method.Get));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<LizenzenAktuell>(rObj.RestResponse.Content);
            else
                return null;
        }

        /// <summary>
        /// Retrieves the maximum number of employees allowed by the Lizenz entities asynchronously.
        /// </summary>
        /// <returns>A task that represents the asynchronous operation. The task result contains the maximum number of employees allowed.</returns>
        public async Task<int?> GetLimitsMitarbeiters()
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(Lizenz).Name + "/limits/ma", Method.Get));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            // The body is read as a plain int; a missing response maps to null through the
            // nullable return type, while a non-numeric body makes the deserializer throw.
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<int>(rObj.RestResponse.Content);
            else
                return null;
        }

        /// <summary>
        /// Fetches the employee limits from the maegm route as a LizenzenMitarbeiterEgm object, or
        /// null when no response was recorded.
        /// </summary>
        public async Task<LizenzenMitarbeiterEgm> GetLimitsMitarbeiterEgm()
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(Lizenz).Name + "/limits/maegm", Method.Get));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<LizenzenMitarbeiterEgm>(rObj.RestResponse.Content);
            else
                return null;
        }

        /// <summary>
        /// Returns a map from module key to an enabled flag as sent by the server, or null when no
        /// response was recorded.
        /// </summary>
        public async Task<Dictionary<string, bool>> GetLimitsModules()
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(Lizenz).Name + "/limits/modules", Method.Get));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<Dictionary<string, bool>>(rObj.RestResponse.Content);
            else
                return null;
        }
    }

}
