/*
 * Wraps the server's Auftrag endpoints in pairs of blocking and awaitable methods that share one
 * pattern: build a RestRequest on a literal route beginning with "Auftrag/", add any id, date
 * segment or JSON body, execute it through the authenticated RestClient from the base class, and
 * map the response. Lookups return the deserialized data on success and null otherwise, while the
 * Zuordnung writes return only the success flag. Dates enter routes through ToZeiterfassungString,
 * with false for month routes and true for the daily DTO. No state is kept between calls beyond
 * the client, so calls need no particular order.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Auftraege
{
    /// <summary>
    /// Service handling all Communication with the Zeiterfassung Server <see cref="Auftrag"/> realted Endpoints
    /// </summary>
    public class AuftragService : AuthenticatedCrudServiceBase<Auftrag, int>
    {
        /// <summary>
        /// The client goes to the base class, which exposes it as RestClient, the only channel
        /// every method below uses.
        /// </summary>
        public AuftragService(AuthenticatedRestClient client) : base(client)
        {
           
        }

        /// <summary>
        /// Retrieve a Single <see cref="Auftrag"/> Record via <paramref name="aufnum"/>
        /// </summary>
        /// <param name="aufnum"><see cref="Auftrag"/> Auftragsnummer</param>
        /// <returns><see cref="Auftrag"/> from given Parameter</returns>
        public Auftrag GetSingleByAuftragsnummer(string aufnum)
        {
            // aufnum is appended to the path as given, so a null value produces an empty final
            // segment rather than an exception here.
            RestRequest request = new RestRequest("Auftrag/ByAuftragsnummer/" + aufnum, Method.Get);
            var response = RestClient.Execute<Auftrag>(request);
            // Any unsuccessful response, whether a non-success status or a transport failure,
            // becomes null instead of an exception, so callers must null-check the result.
            return response.IsSuccessful ? response.Data : null;
        }

        /// <summary>
        /// Retrieve a Single <see cref="Auftrag"/> Record via <paramref name="aufnum"/>
        /// </summary>
        /// <param name="aufnum"><see cref="Auftrag"/> Auftragsnummer</param>
        /// <returns><see cref="Auftrag"/> from given Parameter</returns>
        public async Task<Auftrag> GetSingleByAuftragsnummerAsync(string aufnum)
        {
            RestRequest request = new RestRequest("Auftrag/ByAuftragsnummer/" + aufnum, Method.Get);
            var response = await RestClient.ExecuteAsync<Auftrag>(request);
            return response.IsSuccessful ? response.Data : null;
        }

        public async Task<List<AuftragTag>> GetZuordnungOverview(DateTime monat)
        {
            // The month is passed through ToZeiterfassungString(false), the same form the monthly
            // Auswertung overload uses, so both routes format the month the same way.
            RestRequest request = new RestRequest("Auftrag/GetZuordnung/" + monat.ToZeiterfassungString(false), Method.Get);
            var response = RestClient.Execute<List<AuftragTag>>(request);
            return response.IsSuccessful ? response.Data : null;
        }

        public async Task<List<AuftragTag>> GetZuordnungOverviewAsync(DateTime monat)
        {
            RestRequest request = new RestRequest("Auftrag/GetZuordnung/" + monat.ToZeiterfassungString(false), Method.Get);
            var response = await RestClient.ExecuteAsync<List<AuftragTag>>(request);
            return response.IsSuccessful ? response.Data : null;
        }
        
        /// <summary>
        /// Setzt einen Auftag NEU ODER AKTUALISIERT Diesen, Nur wenn der Auftrag NICHT GEBUCHT WURDE!
        /// </summary>
        /// <param name="assignment">Auftrag/en</param>
        /// <returns>Gibt True Wenn Erfolgreich, andernfalls False</returns>
        public bool SetZuordnung(List<AuftragTagRequest> assignment)
        {
            // The whole list goes out as one JSON array in a single request; the response body is
            // never read, only its success flag.
            RestRequest request = new RestRequest("Auftrag/SetZuordnung", Method.Post);
            request.AddJsonBody(assignment);
            var response = RestClient.Execute(request);
            // False covers both a rejected request and a failed transport, so the caller cannot
            // tell which one happened.
            return response.IsSuccessful;
        }

        /// <summary>
        /// Setzt einen Auftag NEU ODER AKTUALISIERT Diesen, Nur wenn der Auftrag NICHT GEBUCHT WURDE!
        /// </summary>
        /// <param name="assignment">Auftrag/en</param>
        /// <returns>Gibt True Wenn Erfolgreich, andernfalls False</returns>
        public async Task<bool> SetZuordnungAsync(List<AuftragTagRequest> assignment)
        {
            RestRequest request = new RestRequest("Auftrag/SetZuordnung", Method.Post);
            request.AddJsonBody(assignment);
            var response = await RestClient.ExecuteAsync(request);
            return response.IsSuccessful;
        }

        public bool DeleteZuordnung(List<AuftragTagRequest> obj)
        {
            // Deletion is sent as a POST with the entries in the body, not as an HTTP DELETE, so
            // the server matches the entries by their request contents.
            RestRequest request = new RestRequest("Auftrag/DeleteZuordnung", Method.Post);
            request.AddJsonBody(obj);
            var response = RestClient.Execute(request);
            return response.IsSuccessful;
        }

        public async Task<bool> DeleteZuordnungAsync(List<AuftragTagRequest> obj)
        {
            RestRequest request = new RestRequest("Auftrag/DeleteZuordnung", Method.Post);
            request.AddJsonBody(obj);
            var response = await RestClient.ExecuteAsync(request);
            // As with SetZuordnungAsync, only IsSuccessful is returned and any body the server
            // sends back is discarded.
            return response.IsSuccessful;
        }

        public List<AuswertungAuftragDTO> GetViewAuswertungAuftrag(int AuftragID)
        {
            // Without a month the route ends at the id, e.g. AuftragID 7 gives
            // "Auftrag/view/auswertung/7".
            RestRequest request = new RestRequest($"Auftrag/view/auswertung/{AuftragID}", Method.Get);
            RestResponse<List<AuswertungAuftragDTO>> response = RestClient.Execute<List<AuswertungAuftragDTO>>(request);
            return response.IsSuccessful ? response.Data : null;
        }

        public async Task<List<AuswertungAuftragDTO>> GetViewAuswertungAuftragAsync(int AuftragID)
        {
            RestRequest request = new RestRequest($"Auftrag/view/auswertung/{AuftragID}", Method.Get);
            RestResponse<List<AuswertungAuftragDTO>> response = await RestClient.ExecuteAsync<List<AuswertungAuftragDTO>>(request);
            return response.IsSuccessful ? response.Data : null;
        }
        public List<AuswertungAuftragDTO> GetViewAuswertungAuftrag(int AuftragID, DateTime month)
        {
            // This overload adds the formatted month as a further path segment after the id, so
            // the same id with and without a month calls two different routes.
            RestRequest request = new RestRequest($"Auftrag/view/auswertung/{AuftragID}/{month.ToZeiterfassungString(false)}", Method.Get);
            RestResponse<List<AuswertungAuftragDTO>> response = RestClient.Execute<List<AuswertungAuftragDTO>>(request);
            return response.IsSuccessful ? response.Data : null;
        }

        public async Task<List<AuswertungAuftragDTO>> GetViewAuswertungAuftragAsync(int AuftragID, DateTime month)
        {
            RestRequest request = new RestRequest($"Auftrag/view/auswertung/{AuftragID}/{month.ToZeiterfassungString(false)}", Method.Get);
            RestResponse<List<AuswertungAuftragDTO>> response = await RestClient.ExecuteAsync<List<AuswertungAuftragDTO>>(request);
            return response.IsSuccessful ? response.Data : null;
        }

        /// <summary>
        /// Ruft alle Heute zugewisenen Heutigen <see cref="Auftrag"/>en ab
        /// </summary>
        public List<Auftrag> GetCurrent()
        {
            // The request carries no date or id, so which orders count as current is determined
            // entirely by the server.
            RestRequest request = new RestRequest("Auftrag/current", Method.Get);
            var response = RestClient.Execute<List<Auftrag>>(request);
            return response.IsSuccessful ? response.Data : null;
        }

        public async Task<List<Auftrag>> GetCurrentAsync()
        {
            RestRequest request = new RestRequest("Auftrag/current", Method.Get);
            var response = await RestClient.ExecuteAsync<List<Auftrag>>(request);
            return response.IsSuccessful ? response.Data : null;
        }

        public AuftragsDTO GetDto(DateTime date)
        {
            // Unlike the month-based routes, this one formats the date with
            // ToZeiterfassungString(true).
            RestRequest request = new RestRequest("Auftrag/dto/" + date.ToZeiterfassungString(true), Method.Get);
            var response = RestClient.Execute<AuftragsDTO>(request);
            return response.IsSuccessful ? response.Data : null;
        }
        public async Task<AuftragsDTO> GetDtoAsync(DateTime date)
        {
            // Mirrors GetDto, so a failed call also yields null here rather than an empty
            // AuftragsDTO.
            RestRequest request = new RestRequest("Auftrag/dto/" + date.ToZeiterfassungString(true), Method.Get);
            var response = await RestClient.ExecuteAsync<AuftragsDTO>(request);
            return response.IsSuccessful ? response.Data : null;
        }
    }
}
