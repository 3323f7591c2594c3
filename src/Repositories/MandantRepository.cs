using Newtonsoft.Json;
using RestSharp;
using System.Net;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// Repository class for managing Mandant entities.
    /// </summary>
    public class MandantRepository : RepositoryBase<MandantRepository, int, Mandant>
    {
        /// <summary>
        /// Creates a new Mandant entity asynchronously via the request endpoint.
        /// </summary>
        /// <param name="obj">The MandantRequest object containing the Mandant details.</param>
        /// <returns>A Task representing the asynchronous operation. The Task result contains the created Mandant entity.</returns>
        public async Task<Mandant> Create(MandantRequest obj)
        {
            // Posts to the request route; MantantenAnlage below posts the same body type to a
            // different route, so the two are not interchangeable.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(Mandant).Name + "/request", Method.Post));

            rObj.RestRequest.AddJsonBody(obj);

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<Mandant>(rObj.RestResponse.Content);
            else
                return null;
        }
        /// <summary>
        /// Creates a new Mandant entity asynchronously.
        /// </summary>
        /// <param name="obj">The MandantRequest object containing the Mandant details.</param>
        /// <returns>A Task representing the asynchronous operation. The Task result contains the created Mandant entity.</returns>
        public async Task<Mandant> MantantenAnlage(MandantRequest obj)
        {

            // The route segment is spelled MandatenAnlage and must match the server endpoint
            // exactly as written.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(Mandant).Name + "/MandatenAnlage", Method.Post));


            rObj.RestRequest.AddJsonBody(obj);

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<Mandant>(rObj.RestResponse.Content);
            else
                return null;
        }

        /// <summary>
        /// Deletes a Mandant asynchronously.
        /// </summary>
        /// <param name="mandantID">The ID of the Mandant to delete.</param>
        /// <returns>
        /// A task representing the asynchronous operation. 
        /// The task result is a boolean value indicating whether the deletion was successful.
        /// </returns>
        public async Task<bool> MantantenDelete(int mandantID)
        {
            // The ID is appended as the last path segment, for example ID 42 gives the route
            // ending Mandant/42.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE+typeof(Mandant).Name+"/" + mandantID, Method.Delete));



            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            
            // Unlike the other write methods, this one checks the status code, so only 200 counts
            // as deleted; 204 or any other success code returns false.
            if(rObj.HttpStatusCode==HttpStatusCode.OK)
            {
                return true;
            }

            return false;

         
        }
    }

}
