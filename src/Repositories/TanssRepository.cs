/*
 * Talks to the server's Tanss routes for urlaub, krankheit and abwesenheit, each with a GET that
 * returns a DTO and a POST that sends a request object. Every call wraps a RestRequest in a
 * RestObject, passes it to RequestHandler.SendRequest, and polls Processed with
 * Task.Delay(loopDelay) before reading RestResponse. The GETs take no parameters and return null
 * when RestResponse is null. The POSTs return whether RestResponse is non-null.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// Built on SingletonBase rather than RepositoryBase, so the RepositoryBase members are not
    /// part of this class.
    /// </summary>
    public class TanssRepository : SingletonBase<TanssRepository>
    {
        #region GET

        /// <summary>
        /// No ID or date is sent, so which data comes back is determined entirely on the server
        /// side.
        /// </summary>
        public async Task<UrlaubsantragTanssDTO> GetUrlaub()
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Tanss/urlaub", Method.Get));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<UrlaubsantragTanssDTO>(rObj.RestResponse.Content);

            return null;
        }

        /// <summary>
        /// Has the same shape as GetUrlaub, with only the path segment and the deserialized type
        /// changed.
        /// </summary>
        public async Task<KrankheitTanssDTO> GetKrankheit()
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Tanss/krankheit", Method.Get));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<KrankheitTanssDTO>(rObj.RestResponse.Content);

            return null;
        }

        /// <summary>
        /// Has the same shape as GetUrlaub, reading AbwesenheitTanssDTO from Tanss/abwesenheit.
        /// </summary>
        public async Task<AbwesenheitTanssDTO> GetAbwesenheit()
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Tanss/abwesenheit", Method.Get));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<AbwesenheitTanssDTO>(rObj.RestResponse.Content);

            return null;
        }
        #endregion

        #region POST

        /// <summary>
        /// GetUrlaub and CreateUrlaub share the path Tanss/urlaub; only the HTTP method tells them
        /// apart.
        /// </summary>
        public async Task<bool> CreateUrlaub(UrlaubsantragTanssRequest obj)
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Tanss/urlaub", Method.Post));
            // The request object is serialized as JSON, so its property names must match what the
            // server reads.
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            // True for any non-null RestResponse; neither status code nor body is checked.
            return rObj.RestResponse != null;
        }

        /// <summary>
        /// Mirrors CreateUrlaub, posting a KrankheitTanssRequest to Tanss/krankheit.
        /// </summary>
        public async Task<bool> CreateKrankheit(KrankheitTanssRequest obj)
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Tanss/krankheit", Method.Post));
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            return rObj.RestResponse != null;
        }

        /// <summary>
        /// Mirrors CreateUrlaub, posting an AbwesenheitTanssRequest to Tanss/abwesenheit.
        /// </summary>
        public async Task<bool> CreateAbwesenheit(AbwesenheitTanssRequest obj)
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Tanss/abwesenheit", Method.Post));
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            // False only when RestResponse is null after Processed turns true.
            return rObj.RestResponse != null;
        }
        #endregion

    }
}
