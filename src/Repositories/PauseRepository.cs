/*
 * Fetches the Pause entries of one PausenGruppe by sending a GET and polling the RestObject until
 * the handler sets Processed.
 */
using System;
using System.Collections.Generic;

using ZeiterfassungSDK.Entitys;

using RestSharp;
using ZeiterfassungSDK.Handler;

using Newtonsoft.Json;
using ZeiterfassungSDK.Classes;
using System.Threading.Tasks;

namespace ZeiterfassungSDK.Repositories
{
    public class PauseRepository : ZeiterfassungSDK.Core.Classes.RepositoryBase<PauseRepository, Int32, Pause>
    {
        public async Task<List<Pause>> GetAllByPausenGruppe(int PausenGruppeID)
        {
            // For PausenGruppeID 7 the path is API_ROUTE + "Pause/ByPausenGruppe/7"; a missing
            // response returns null, not an empty list.
            RestObject rObj = new RestObject(new RestRequest(string.Format("{0}Pause/ByPausenGruppe/{1}", Configuration.API_ROUTE, PausenGruppeID), Method.Get), false);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<Pause>>(rObj.RestResponse.Content);
            else
                return null;
            
        }
    }
}
