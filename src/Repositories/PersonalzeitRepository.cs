/*
 * Calls the API's Personalzeit routes. It writes time entries with a funktion header and reads
 * list and overview views by week, day count, date or employee. Every method builds a RestRequest
 * under Configuration.API_ROUTE, wraps it in a RestObject and passes it to
 * RequestHandler.SendRequest. It then awaits Task.Delay(loopDelay) until the handler sets
 * Processed. A non-null RestResponse has its Content deserialized with Newtonsoft.Json; with no
 * response the method returns null, so callers check for null rather than an empty list.
 */
using System;
using System.Collections.Generic;

using ZeiterfassungSDK.Entitys;

using RestSharp;
using ZeiterfassungSDK.Handler;

using Newtonsoft.Json;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Classes;
using System.Threading.Tasks;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Models;

namespace ZeiterfassungSDK.Repositories
{
    public class PersonalzeitRepository : ZeiterfassungSDK.Core.Classes.RepositoryBase<PersonalzeitRepository, Int32, Personalzeit>
    {
        public async Task<Personalzeit> Create(Personalzeit obj, PersonalzeitVerlaufEintragFunktion funktion)
        {
            // typeof(Personalzeit).Name gives "Personalzeit", so this posts to API_ROUTE +
            // "Personalzeit".
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(Personalzeit).Name, Method.Post), false);
            rObj.RestRequest.AddJsonBody<Personalzeit>(obj);
            // The enum travels as its integer value in a "funktion" header, so a member with value
            // 2 is sent as "2"; the receiving side sees only that number.
            rObj.RestRequest.AddHeader("funktion", ((int)funktion).ToString());
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<Personalzeit>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<Personalzeit> Modify(Int32 id, Personalzeit obj, PersonalzeitVerlaufEintragFunktion funktion)
        {
            // Same header scheme as Create, but a PUT to Personalzeit/{id}; for id 42 the path
            // ends in Personalzeit/42.
            RestObject rObj = new RestObject(new RestRequest(string.Format("{0}{1}/{2}", Configuration.API_ROUTE, typeof(Personalzeit).Name, id), Method.Put), false);
            rObj.RestRequest.AddJsonBody<Personalzeit>(obj);
            rObj.RestRequest.AddHeader("funktion", ((int)funktion).ToString());
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<Personalzeit>(rObj.RestResponse.Content);
            else
                return null;
        }

        public async Task<List<MobilePersonalzeitOverviewDTO>> GetKWOverviewAsync(int kw, int year)
        {
            // kw and year go as request parameters.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Personalzeit/view/mobile/Overview/", Method.Get), false);
            // On a GET, RestSharp places these parameters in the query string, appending
            // kw=...&year=... to the route.
            rObj.RestRequest.AddParameter("kw", kw);
            rObj.RestRequest.AddParameter("year", year);
            
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<MobilePersonalzeitOverviewDTO>>(rObj.RestResponse.Content);
            else
                return null;

        }

        public async Task<List<MinimalPersonalzeitDTO>> GetPersonalzeitsAsync(int tage)
        {
            // tage fills the last path segment, so 14 gives .../view/minimal/tage/14.
            RestObject rObj = new RestObject(new RestRequest(string.Format(Configuration.API_ROUTE + "Personalzeit/view/minimal/tage/{0}", tage), Method.Get), false);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<MinimalPersonalzeitDTO>>(rObj.RestResponse.Content);

            return null;
        }

        /// <summary>
        /// Returns administration view rows for a filter name and value. Escaping keeps a value
        /// such as "a/b" as one segment, sent as "a%2Fb", and turns a space into "%20".
        /// </summary>
        public async Task<List<VerwaltungPersonalzeitDTO>> GetViewModel(string filter, string value)
        {
            // This is the only call here that passes true to RestObject. filter and value are
            // escaped as path segments.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Personalzeit/view/verwaltung/" + Uri.EscapeDataString(filter) + "/" + Uri.EscapeDataString(value), Method.Get), true);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<VerwaltungPersonalzeitDTO>>(rObj.RestResponse.Content);

            return null;
        }

        /// <summary>
        /// UserOffen returns full Personalzeit items as a list, whereas GetOffenDTO's "offen" route
        /// returns a single PersonalzeitOffenDTO.
        /// </summary>
        public async Task<List<Personalzeit>> GetOffen()
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Personalzeit/UserOffen", Method.Get), false);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<Personalzeit>>(rObj.RestResponse.Content);

            return null;
        }

        public async Task<PersonalzeitOffenDTO> GetOffenDTO()
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Personalzeit/offen", Method.Get), false);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<PersonalzeitOffenDTO>(rObj.RestResponse.Content);

            return null;
        }

        /// <summary>
        /// Returns the ExportView list as full Personalzeit entities, or null when no response was
        /// set.
        /// </summary>
        public async Task<List<Personalzeit>> GetExportView()
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Personalzeit/ExportView", Method.Get), false);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<Personalzeit>>(rObj.RestResponse.Content);

            else
                return null;

        }

        public async Task<List<PZEMobileOverview>> GetPersonalzeitbyDate(DateTime date)
        {
            // These date routes pass true to ToZeiterfassungString, while the Monatsergebnis
            // routes pass false.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Personalzeit/view/Personalzeit/ByDate/" + date.ToZeiterfassungString(true), Method.Get), false);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<PZEMobileOverview>>(rObj.RestResponse.Content);

            else
                return null;
        }


        public async Task<List<VerwaltungAuswertungDTO>> GetPersonalzeitViewModelVerwaltungAuswertungByDate(DateTime date)
        {
            // Same date formatting as GetPersonalzeitbyDate, under the
            // verwaltung/auswertung/ByDate route.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Personalzeit/view/verwaltung/auswertung/ByDate/" + date.ToZeiterfassungString(true), Method.Get), false);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)    
                return JsonConvert.DeserializeObject<List<VerwaltungAuswertungDTO>>(rObj.RestResponse.Content);

            else
                return null;

            
        }

        public async Task<List<VerwaltungAuswertungDTO>> GetPersonalzeitViewModelVerwaltungAuswertungByMitarbeiter(Int32 MitarbeiterID)
        {
            // MitarbeiterID 5 yields .../auswertung/ByMitarbeiter/5; the result has the same DTO
            // type as the by-date variant.
            RestObject rObj = new RestObject(new RestRequest(string.Format("{0}Personalzeit/view/verwaltung/auswertung/ByMitarbeiter/{1}", Configuration.API_ROUTE, MitarbeiterID), Method.Get), false);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<VerwaltungAuswertungDTO>>(rObj.RestResponse.Content);
            else
                return null;

        }

        public async Task<Personalzeit> ModifyWithoutReset(Int32 key, Personalzeit obj)
        {
            // Puts to the noreset sub-route instead of Personalzeit/{key}, and unlike Modify it
            // sends no funktion header.
            RestObject rObj = new RestObject(new RestRequest(string.Format("{0}Personalzeit/noreset/{1}", Configuration.API_ROUTE, key), Method.Put), false);
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<Personalzeit>(rObj.RestResponse.Content);
            else
                return null;

        }

        public async Task<List<Personalzeit>> GetAllForMitarbeiterByGewertetDatum(int mitarbeiterId, DateTime date)
        {
            // The path carries both the employee id and the date, for example
            // Personalzeit/byGewertetDatum/12/ followed by the formatted date.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{typeof(Personalzeit).Name}/byGewertetDatum/{mitarbeiterId}/{date.ToZeiterfassungString(true)}", Method.Get), false);

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<Personalzeit>>(rObj.RestResponse.Content);

            else
                return null;
        }

    }
}
