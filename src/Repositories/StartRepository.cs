/*
 * Reads the start data for one date in two shapes: GetDto from Start/{date} and GetDtoV2 from
 * Start/V2/{date}. Each formats the date with ToZeiterfassungString(true) and returns null if
 * RestResponse is null.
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
    /// StartDTO is RepositoryBase's entity type here, even though GetDtoV2 deserializes into
    /// StartV2DTO.
    /// </summary>
    public class StartRepository : RepositoryBase<StartRepository, int, StartDTO>
    {
        public async Task<StartDTO> GetDto(DateTime date)
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Start/" + date.ToZeiterfassungString(true), Method.Get));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
            {
                return JsonConvert.DeserializeObject<StartDTO>(rObj.RestResponse.Content);
            }
            return null;
        }

        public async Task<StartV2DTO> GetDtoV2(DateTime date)
        {
            // Only the V2 path segment and the target type differ from GetDto; the type must match
            // what the server returns for this route.
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Start/V2/" + date.ToZeiterfassungString(true), Method.Get));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
            {
                return JsonConvert.DeserializeObject<StartV2DTO>(rObj.RestResponse.Content);
            }
            return null;
        }
    }
}
