/*
 * Adds favorite calls to the generic int-keyed Favorit repository. Each method builds a
 * RestRequest under Configuration.API_ROUTE and wraps it in a RestObject. It hands that object to
 * RequestHandler.SendRequest and then checks its Processed flag, pausing loopDelay between checks
 * with no time limit. The three list methods return null when RestResponse is null and otherwise
 * deserialize its Content with Newtonsoft.Json, while FindAndDelete returns a bool.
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
using ZeiterfassungSDK.Models;

namespace ZeiterfassungSDK.Repositories
{
    public class FavoritRepository : RepositoryBase<FavoritRepository, int, Favorit>
    {
        public async Task<List<FavView>> GetFavoritViewAsync(DateTime datum)
        {
            // The date travels as DateTime.Ticks, so the time of day is kept and Kind is ignored:
            // DateTime.MinValue gives 0 and one day later gives 864000000000.
            var datumvalue = datum.Ticks;
            RestObject rObj = new RestObject(new RestRequest(string.Format("{0}Favorit/FavoritView/{1}", Configuration.API_ROUTE, datumvalue)));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<FavView>>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<List<FavView>> PostFavView(List<FavView> favViews)
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Favorit/FavoritView", Method.Post));
            // The whole list is serialized as a JSON array body, and the method returns the
            // server's answer rather than the list it sent.
            rObj.RestRequest.AddJsonBody<List<FavView>>(favViews);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<FavView>>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<List<Favorit>> GetFavoritsAsync()
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Favorit/UserView"));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) return JsonConvert.DeserializeObject<List<Favorit>>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<bool> FindAndDelete(int mitarbeiterId, int auftragId)
        {
            // typeof(Favorit).Name fills the first segment, so mitarbeiterId 5 and auftragId 12
            // give API_ROUTE + "Favorit/5/12"; renaming the class changes the route.
            RestObject rObj = new RestObject(new RestRequest(string.Format("{0}{1}/{2}/{3}", Configuration.API_ROUTE, typeof(Favorit).Name, mitarbeiterId, auftragId), Method.Delete));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            // True only means a response object came back; its status code is not checked.
            return rObj.RestResponse != null;
        }
    }
}
