/*
 * Lists TagesplanParameter entries from the route
 * TagesplanParameter/ByTagesplanParameterGruppe/{id}, alongside what RepositoryBase provides for
 * TagesplanParameter.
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
    public class TagesplanParameterRepository : RepositoryBase<TagesplanParameterRepository, int, TagesplanParameter>
    {
        /// <summary>
        /// The id is placed in the path. The reply is read as a list, and null is returned when
        /// RestResponse is null.
        /// </summary>
        public async Task<List<TagesplanParameter>> GetAllByTagesplanParameterGruppe(int id)
        {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}TagesplanParameter/ByTagesplanParameterGruppe/{id}", Method.Get));

            RequestHandler.SendRequest(rObj);

            // Loops until Processed is true; the response is not touched before then.
            while (!rObj.Processed) { await Task.Delay(loopDelay); }

            if (rObj.RestResponse != null)
            {
                return JsonConvert.DeserializeObject<List<TagesplanParameter>>(rObj.RestResponse.Content);
            }
            return null;
        }
    }
}
