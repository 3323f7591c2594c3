/*
 * Adds a month query to the int-keyed LizenzLog repository. GetAll formats the month with
 * ToZeiterfassungString(false) into "LizenzLog/all/...", sends it through RequestHandler and
 * checks Processed with loopDelay. It returns the deserialized log list, or null when no response
 * object is set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Extentions;

namespace ZeiterfassungSDK.Repositories
{
    public class LizenzLogRepository : RepositoryBase<LizenzLogRepository, int, LizenzLog>
    {
        public async Task<List<LizenzLog>> GetAll(DateTime month)
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "LizenzLog/all/" + month.ToZeiterfassungString(false)));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<LizenzLog>>(rObj.RestResponse.Content);
            return null;
        }
    }
}
