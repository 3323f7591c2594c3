using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// Client for employee-to-role assignments; uses the shared request and polling pattern of the
    /// other repositories.
    /// </summary>
    public class MitarbeiterRolleZuordnungRepository : RepositoryBase<MitarbeiterRolleZuordnungRepository, int, MitarbeiterRolleZuordnung>
    {
        public async Task<List<MitarbeiterRolleZuordnung>> GetAllByMitarbeiter(int MitarbeiterID)
        {
            // This route is hard-coded with "/api/" instead of Configuration.API_ROUTE, so
            // changing the configured route prefix does not affect it.
            RestObject rObj = new RestObject(new RestRequest($"/api/MitarbeiterRolleZuordnung/ByMitarbeiter/{MitarbeiterID}", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<MitarbeiterRolleZuordnung>>(rObj.RestResponse.Content);

            return null;
        }
    }
}
