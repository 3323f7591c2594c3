/*
 * Loads the SchnellerfassungDTO for one date with a GET. The last path segment is that date
 * formatted by ToZeiterfassungString(true).
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Handler;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// The DTO itself serves as RepositoryBase's entity type, with int as the second type argument.
    /// </summary>
    public class SchnellerfassungRepository : RepositoryBase<SchnellerfassungRepository, int, SchnellerfassungDTO>
    {
        public async Task<SchnellerfassungDTO> GetDto(DateTime date)
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Schnellerfassung/" + date.ToZeiterfassungString(true), Method.Get));

            RequestHandler.SendRequest(rObj);

            // The await inside the loop yields between checks instead of blocking, so the calling
            // thread is not held while Processed is false.
            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
            {
                return JsonConvert.DeserializeObject<SchnellerfassungDTO>(rObj.RestResponse.Content);
            }
            return null;
        }
    }
}
