/*
 * Adds one lookup to the MitarbeiterRolleZuordnung repository. GetAllByMitarbeiter sends a GET to
 * .../MitarbeiterRolleZuordnung/ByMitarbeiter/{id}, waits by polling Processed with the inherited
 * loopDelay, and deserializes the reply into a list. It returns null, not an empty list, when no
 * response came back.
 */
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
    public class MitarbeiterRolleZuordnungRepository : RepositoryBase<MitarbeiterRolleZuordnungRepository, int, MitarbeiterRolleZuordnung>
    {
        public async Task<List<MitarbeiterRolleZuordnung>> GetAllByMitarbeiter(int MitarbeiterID)
        {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}MitarbeiterRolleZuordnung/ByMitarbeiter/{MitarbeiterID}", Method.Get));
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
