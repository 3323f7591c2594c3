/*
 * Generic CRUD calls on the static stack. Each call builds a RestRequest, and Send wraps it in a
 * RestObject and hands it to RequestHandler.SendRequest. Send then polls the object's Processed
 * flag every loopDelay milliseconds (20 by default). Read deserializes the stored RestResponse
 * with Newtonsoft, so only answers that got a RestResponse yield data. Derived repositories such
 * as RepositoryArchivable add their calls through the same Read.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Handler;

namespace ZeiterfassungSDK.Core.Classes
{
    /// <summary>
    /// The generic CRUD calls on API_ROUTE + the entity's name, queued through RequestHandler.
    /// Each gives null (false for Delete) when no successful answer came.
    /// </summary>
    public class RepositoryBase<TRepo, TKey, TEntity> : SingletonBase<TRepo> where TRepo : class, new() where TEntity : class
    {
        /// <summary>
        /// Built from the entity's type name: for Buchungsgrund this is "api/Buchungsgrund", and
        /// GetSingle(7) targets "api/Buchungsgrund/7".
        /// </summary>
        protected static string Route => Configuration.API_ROUTE + typeof(TEntity).Name;

        protected static async Task<RestObject> Send(RestRequest request)
        {
            var rObj = new RestObject(request);
            RequestHandler.SendRequest(rObj);
            // There is no upper bound; the task waits as long as Processed stays false.
            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            return rObj;
        }

        protected static async Task<T> Read<T>(RestRequest request)
        {
            var rObj = await Send(request);
            // With no RestResponse this gives default(T), which is null for the reference types
            // used here.
            return rObj.RestResponse != null ? JsonConvert.DeserializeObject<T>(rObj.RestResponse.Content) : default;
        }

        public async Task<List<TEntity>> GetAll()
        {
            return await Read<List<TEntity>>(new RestRequest(Route, Method.Get));
        }

        public async Task<TEntity> GetSingle(TKey key)
        {
            return await Read<TEntity>(new RestRequest($"{Route}/{key}", Method.Get));
        }

        public async Task<TEntity> Create(TEntity obj)
        {
            return await Read<TEntity>(new RestRequest(Route, Method.Post).AddJsonBody(obj));
        }

        public async Task<TEntity> Modify(TKey key, TEntity obj)
        {
            return await Read<TEntity>(new RestRequest($"{Route}/{key}", Method.Put).AddJsonBody(obj));
        }

        public async Task<bool> Delete(TKey key)
        {
            // Only checks whether a RestResponse was stored; per RestObject, that happens for a
            // 200 or 201 answer.
            return (await Send(new RestRequest($"{Route}/{key}", Method.Delete))).RestResponse != null;
        }
    }
}
