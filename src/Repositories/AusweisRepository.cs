/*
 * Adds Ausweis lookups to the plain repository base: the list of Ausweise for one Mitarbeiter and
 * a check by Ausweisnummer. Both calls send a request, poll Processed every loopDelay and
 * deserialize the content when a response exists, otherwise they return null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;


namespace ZeiterfassungSDK.Repositories {
    public class AusweisRepository : RepositoryBase<AusweisRepository, int, Ausweis> {
        /// <summary>
        /// The id is formatted straight into the route. An empty result and a failed request are
        /// told apart only by empty list versus null.
        /// </summary>
        public async Task<List<Ausweis>> GetAllByMitarbeiter(int MitarbeiterID) {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Ausweis/ByMitarbeiter/{MitarbeiterID}", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<List<Ausweis>>(rObj.RestResponse!.Content!);
            }
            return default!;
        }

        public async Task<AusweisCheckDTO?> GetAusweisCheckAsync(string ausweisnummer) {
            // The number is sent as a query parameter, which RestSharp URL-encodes, rather than as
            // a raw path segment like the ids elsewhere.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Ausweis/check", Method.Get)
                .AddQueryParameter("ausweisnummer", ausweisnummer));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<AusweisCheckDTO>(rObj.RestResponse!.Content!);
            }
            return default;
        }
    }
}
