/*
 * Reads and updates notifications through the API's Notification route with the same
 * send-then-poll pattern: a RestObject goes to RequestHandler.SendRequest, and the method waits on
 * Processed, delaying loopDelay each round. Unlike the entity repositories here, it derives from
 * SingletonBase, not RepositoryBase.
 */
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.RequestObjects;
using Newtonsoft.Json;
using RestSharp;

namespace ZeiterfassungSDK.Repositories
{
    public class NotificationRepository : SingletonBase<NotificationRepository>
    {

        public async Task<NotificationDisplay> GetAll()
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Notification", Method.Get), false);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            // With no response the caller gets null rather than an empty NotificationDisplay.
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<NotificationDisplay>(rObj.RestResponse.Content);
            else
                return null;
        }

        public async Task<bool> MarkAsRead(NotificationEntry obj)
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Notification/markread", Method.Post), false);
            // The entry itself is serialized as the JSON body; true only means that a response
            // object came back.
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            return rObj.RestResponse != null;
        }

    }
}
