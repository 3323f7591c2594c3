/*
 * Extends the CRUD operations for Tagesdaten with one action that posts a
 * MehrarbeitfreigabeRequest as JSON to the mehrarbeitfreigabe route.
 */
using RestSharp;
using System;
using System.Text.Json;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.DependencyInjection.Modules.Umbuchungschluesels;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Verwaltung
{
    public class TagesdatenService : AuthenticatedCrudServiceBase<Tagesdaten, int>
    {
        public TagesdatenService(AuthenticatedRestClient client) : base(client)
        {
        }

        public async Task<bool> Mehrarbeitfreigabe(MehrarbeitfreigabeRequest obj)
        {
            var req = new RestRequest("Tagesdaten/mehrarbeitfreigabe", Method.Post);

            req.AddJsonBody(obj);

            // The untyped ExecuteAsync is enough because no response body is read. The caller
            // learns only whether the HTTP call succeeded, and a failure comes back as false
            // rather than as an exception.
            var res = await RestClient.ExecuteAsync(req);

            return res.IsSuccessful;
        }
    }
}
