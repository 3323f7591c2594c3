/*
 * Adds day-result operations for one employee and one date to the CRUD base: triggering the
 * calculation, reading the administration view and downloading a PDF. The calculation and the view
 * each come as an awaitable and a blocking method that build identical requests and differ only in
 * Execute versus ExecuteAsync. A route change must therefore be made in both methods of a pair.
 * Every typed call returns null when the response is unsuccessful.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Extentions;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Verwaltung
{
    public class TagesergebnisService : AuthenticatedCrudServiceBase<Tagesergebnis, int>
    {


        public TagesergebnisService(AuthenticatedRestClient client) : base(client)
        {

        }

        public async Task<List<VerwaltungTagesergebnisDTO>> BerechneTagesergebnisAsync(int MitarbeiterID, DateTime date)
        {
            // The calculation is sent as a POST, and its response body is deserialized into the
            // same DTO list that the view endpoints return.
            var req = new RestRequest($"Tagesergebnis/BerechneTagesergebnis/{MitarbeiterID}/{date.ToZeiterfassungString(false)}", Method.Post);

            var result = await RestClient.ExecuteAsync<List<VerwaltungTagesergebnisDTO>>(req);

            return result.IsSuccessful ? result.Data : null;
        }

        public List<VerwaltungTagesergebnisDTO> BerechneTagesergebnis(int MitarbeiterID, DateTime date)
        {
            var req = new RestRequest($"Tagesergebnis/BerechneTagesergebnis/{MitarbeiterID}/{date.ToZeiterfassungString(false)}", Method.Post);

            var result = RestClient.Execute<List<VerwaltungTagesergebnisDTO>>(req);

            return result.IsSuccessful ? result.Data : null;
        }

        public async Task<List<VerwaltungTagesergebnisDTO>> GetTagesergebnisViewVerwaltungAsync(int MitarbeiterID, DateTime date)
        {
            var req = new RestRequest($"Tagesergebnis/view/verwaltung/{MitarbeiterID}/{date.ToZeiterfassungString(false)}");

            var result = await RestClient.ExecuteAsync<List<VerwaltungTagesergebnisDTO>>(req);

            return result.IsSuccessful ? result.Data : null;
        }
        public List<VerwaltungTagesergebnisDTO> GetTagesergebnisViewVerwaltung(int MitarbeiterID, DateTime date)
        {
            var req = new RestRequest($"Tagesergebnis/view/verwaltung/{MitarbeiterID}/{date.ToZeiterfassungString(false)}");

            var result = RestClient.Execute<List<VerwaltungTagesergebnisDTO>>(req);

            return result.IsSuccessful ? result.Data : null;
        }

        public async Task<byte[]> GetPdfByMitarbeiterAsync(int MitarbeiterID, DateTime date)
        {
            // Unlike the other routes, the PDF path formats the date with the extension's default
            // argument instead of false. DownloadDataAsync hands back the response bytes without
            // parsing them.
            var req = new RestRequest($"Tagesergebnis/view/pdf/{MitarbeiterID}/{date.ToZeiterfassungString()}");

            return await RestClient.DownloadDataAsync(req);
        }
    }


}
