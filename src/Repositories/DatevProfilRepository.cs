/*
 * Adds the request-DTO routes of DatevProfil and the removal of Lohnarten links to the standard
 * DatevProfil repository. Every method sends its RestObject through RequestHandler, polls
 * Processed every loopDelay, and then treats a non-null RestResponse as success. The create, read
 * and update calls return the server's DatevProfilRequest deserialized from the content, or null.
 * The two deletes return true or false.
 */
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.RequestObjects;


namespace ZeiterfassungSDK.Repositories {
    public class DatevProfilRepository : RepositoryBase<DatevProfilRepository, int, DatevProfil> {
        /// <summary>
        /// Looks the request DTO up by the profile id in the route, not by the request's own id.
        /// </summary>
        public async Task<DatevProfilRequest?> GetRequestDTOByProfilIDAsync(int datevprofilid) {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}DatevProfil/requestDTO/{datevprofilid}", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<DatevProfilRequest>(rObj.RestResponse!.Content!);
            }
            return default;
        }

        /// <summary>
        /// The POST body is the request as passed in. The result is the server's version, which may
        /// differ from the argument.
        /// </summary>
        public async Task<DatevProfilRequest?> CreateDatevProfilRequestAsync(DatevProfilRequest request) {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "DatevProfil/request", Method.Post).AddJsonBody(request));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<DatevProfilRequest>(rObj.RestResponse!.Content!);
            }
            return default;
        }
        
        /// <summary>
        /// PUT to the id in the route with the request as the body. Nothing here checks that the id
        /// matches the body.
        /// </summary>
        public async Task<DatevProfilRequest?> UpdateDatevProfilRequestAsync(int id, DatevProfilRequest profilRequest) {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}DatevProfil/request/{id}", Method.Put).AddJsonBody(profilRequest));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<DatevProfilRequest>(rObj.RestResponse!.Content!);
            }
            return default;
        }
        
        /// <summary>
        /// Sends a DELETE that carries both the profile id in the route and the profile as a JSON
        /// body.
        /// </summary>
        public async Task<bool> DeleteDatevProfilRequestByProfilAsync(int datevprofilid, DatevProfil obj) {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}DatevProfil/request/{datevprofilid}", Method.Delete).AddJsonBody(obj));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) {
                await Task.Delay(loopDelay);
            }
            // Any response counts as success; the status and body of the response are not
            // inspected.
            if (rObj.RestResponse != null) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// This DELETE has no id in the route, so the Lohnart link to remove is identified only by
        /// the JSON body.
        /// </summary>
        public async Task<bool> DeleteProfilLohnartenAsync(DatevProfilLohnarten obj) {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}DatevProfil/lohnart", Method.Delete).AddJsonBody(obj));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) {
                return true;
            }
            return false;
        }
    }
}
