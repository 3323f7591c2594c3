/*
 * Fetches the Rolle entries for one Mitarbeiter from Rolle/ByMitarbeiter/{MitarbeiterID}, in
 * addition to whatever RepositoryBase supplies for Rolle.
 */
using Newtonsoft.Json;
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;

namespace ZeiterfassungSDK.Repositories
{
    public class RolleRepository : RepositoryBase<RolleRepository, int, Rolle>
    {
        public async Task<List<Rolle>> GetAllByMitarbeiter(int MitarbeiterID)
        {
            var url = $"{Configuration.API_ROUTE}Rolle/ByMitarbeiter/{MitarbeiterID}";
            // No Method is given, so RestSharp falls back to its default of GET.
            var rObj = new RestObject(new RestRequest(url));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<Rolle>>(rObj.RestResponse.Content);

            // Null here means only that RestResponse was null; any empty list comes from the
            // server's JSON.
            return null;
        }
    }
}
