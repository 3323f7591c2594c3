using RestSharp;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.RequestObjects;
using System;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Terminal
{
    /// <summary>
    /// Wraps the vacation request endpoints. Most methods report failure as null or false rather
    /// than throwing.
    /// </summary>
    public class UrlaubsantragService : AuthenticatedServiceBase
    {

        public UrlaubsantragService(AuthenticatedRestClient client) : base(client)
        { }

        /// <summary>
        /// Get Specified Urlaubsantrag
        /// </summary>
        /// <param name="id">Urlaubsantrag ID</param>
        /// <returns>UrlaubsAntragDTO</returns>
        public UrlaubsAntragDTO GetUrlaubsantrag(int id)
        {
            var request = new RestRequest("urlaubsantrag/antrag", Method.Get);
            request.AddQueryParameter("ID", id);
            var response = RestClient.Execute<UrlaubsAntragDTO>(request);

            // Any non-success status, or a transport failure, yields null.
            if (!response.IsSuccessful)
                return null;

            return response.Data;
        }
        /// <summary>
        /// Get Specified Urlaubsantrag
        /// </summary>
        /// <param name="id">Urlaubsantrag ID</param>
        /// <returns>UrlaubsAntragDTO</returns>
        public async Task<UrlaubsAntragDTO> GetUrlaubsantragAsync(int id)
        {
            var request = new RestRequest("urlaubsantrag/antrag", Method.Get);
            request.AddQueryParameter("ID", id);
            RestResponse<UrlaubsAntragDTO> response = await RestClient.ExecuteAsync<UrlaubsAntragDTO>(request);

            return response.IsSuccessful ? response.Data : null;
        }
        /// <summary>
        /// Deletes an Urlaubsantrag
        /// </summary>
        /// <param name="id">Urlaubsantrag ID</param>
        /// <returns></returns>
        public bool DeleteUrlaubsantrag(int id)
        {
            var request = new RestRequest("urlaubsantrag/antrag", Method.Delete);
            request.AddQueryParameter("ID", id);
            var response = RestClient.Execute<UrlaubsAntragDTO>(request);

            return response.IsSuccessful;
        }
        /// <summary>
        /// Erstellt einen neuen Urlaubsantrag 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<bool> Antrag(UrlaubsantragRequest obj)
        {
            var request = new RestRequest("Urlaubsantrag/antrag", Method.Post);
            request.AddJsonBody(obj);
            // The untyped execute is used because only the success flag is returned. No response
            // body is read.
            var result = await RestClient.ExecuteAsync(request);
            return result.IsSuccessful;
        }
        /// <summary>
        /// Deletes an Urlaubsantrag
        /// </summary>
        /// <param name="id">Urlaubsantrag ID</param>
        /// <returns></returns>
        public async Task<bool> DeleteUrlaubsantragAsync(int id)
        {
            var request = new RestRequest("urlaubsantrag/antrag", Method.Delete);
            request.AddQueryParameter("ID", id);
            RestResponse response = await RestClient.ExecuteAsync(request);

            return response.IsSuccessful;
        }
        /// <summary>
        /// Create a new <see cref="UrlaubsAntrag"/> 
        /// </summary>
        /// <param name="urlaubsantragRequest"></param>
        /// <param name="ausweis"></param>
        /// <returns></returns>
        public bool PostUrlaubsAntrag(UrlaubsantragRequest urlaubsantragRequest, string ausweis)
        {
            var request = new RestRequest("urlaubsantrag/antrag/terminal", Method.Post);
            // The card number goes in the query string, and the request body holds the vacation
            // data.
            request.AddQueryParameter("ausweis", ausweis);
            request.AddJsonBody(urlaubsantragRequest);
            var response = RestClient.Execute(request);
            return response.IsSuccessful;

        }
        /// <summary>
        /// Create a new <see cref="UrlaubsAntrag"/> 
        /// </summary>
        /// <param name="urlaubsantragRequest"></param>
        /// <param name="ausweis"></param>
        /// <returns></returns>
        public async Task<bool> PostUrlaubsAntragAsync(UrlaubsantragRequest urlaubsantragRequest, string ausweis)
        {
            var request = new RestRequest("urlaubsantrag/antrag/terminal", Method.Post);
            request.AddQueryParameter("ausweis", ausweis);
            request.AddJsonBody(urlaubsantragRequest);
            var response = await RestClient.ExecuteAsync(request);
            return response.IsSuccessful;

        }
        /// <summary>
        /// Get a List of all your Urlaubsantrags.
        /// </summary>
        /// <param name="year">Year of Search</param>
        /// <returns></returns>
        public async Task<List<NotificationUrlaubsantrag>> GetByUserAndYear(DateTime year)
        {
            // Only the year part of the DateTime is sent. Month and day are ignored.
            var request = new RestRequest($"Urlaubsantrag/ByUser/{year.Year}", Method.Get);
            RestResponse<List<NotificationUrlaubsantrag>> response = await RestClient.ExecuteAsync<List<NotificationUrlaubsantrag>>(request);
            return response.IsSuccessful ? response.Data : null;
        }
        /// <summary>
        /// Get a List of all Urlaubsantrag's.
        /// </summary>
        /// <param name="year">Year of Search</param>
        /// <returns></returns>
        public async Task<List<NotificationUrlaubsantrag>> GetByYear(int year)
        {
            var request = new RestRequest($"Urlaubsantrag/ByYear/{year}", Method.Get);
            RestResponse<List<NotificationUrlaubsantrag>> response = await RestClient.ExecuteAsync<List<NotificationUrlaubsantrag>>(request);
            return response.IsSuccessful ? response.Data : null;
        }
        /// <summary>
        /// Get a List of all Urlaubsantrag's
        /// </summary>
        /// <param name="year">Year of Search</param>
        /// <returns></returns>
        public async Task<List<NotificationUrlaubsantrag>> GetAllByYearAndStatus(DateTime year, int status)
        {
            // The status is sent as a raw integer in the path segment after the year.
            var request = new RestRequest($"Urlaubsantrag/{year.Year}/{status}", Method.Get);
            RestResponse<List<NotificationUrlaubsantrag>> response = await RestClient.ExecuteAsync<List<NotificationUrlaubsantrag>>(request);
            return response.IsSuccessful ? response.Data : null;
        }
        /// <summary>
        /// Get a List of all Urlaubsantrags
        /// </summary>
        /// <returns></returns>
        public async Task<List<NotificationUrlaubsantrag>> GetAllAntrags()
        {
            var request = new RestRequest($"Urlaubsantrag/Urlaubsantrag", Method.Get);
            RestResponse<List<NotificationUrlaubsantrag>> response = await RestClient.ExecuteAsync<List<NotificationUrlaubsantrag>>(request);
            return response.IsSuccessful ? response.Data : null;
        }
        /// <summary>
        /// Logged-in User acccepts an<see cref="UrlaubsAntrag"/>
        /// </summary>
        /// <param name="urlaubsantragID">Urlaubsantrag ID to accept</param>
        /// <returns>Result running method</returns>
        public async Task<bool> Accept(int urlaubsantragID)
        {
            // The request must be loadable; a failed lookup gives false.
            var urlaubsantrag = await GetUrlaubsantragAsync(urlaubsantragID);
            if (urlaubsantrag == null)
                return false;
            UrlaubsantragConfirmRequest req = new UrlaubsantragConfirmRequest
            {
                Fehlzeits = urlaubsantrag.Fehlzeits,
                Decline = false,
                LimitToSelection = false
            };
            return await SelectionConfirmOrDecline(req);
        }
        /// <summary>
        /// Logged-in User declines a <see cref="UrlaubsAntrag"/>
        /// </summary>
        /// <param name="id">Urlaubsantrag ID to decline</param>
        /// <returns>Result running method</returns>
        public async Task<bool> Decline(int id)
        {
            var urlaubsantrag = await GetUrlaubsantragAsync(id);
            if (urlaubsantrag == null)
                return false;
            UrlaubsantragConfirmRequest req = new UrlaubsantragConfirmRequest
            {
                Fehlzeits = urlaubsantrag.Fehlzeits,
                Decline = true,
                LimitToSelection = false
            };
            return await SelectionConfirmOrDecline(req);
        }
        /// <summary>
        /// Accept or Decline a selection of Urlaubsantrag
        /// </summary>
        /// <param name="req">Request comprising a list of <see cref="UrlaubsAntrag"/> to confirm or decline</param>
        /// <returns>Result running Method</returns>
        public async Task<bool> SelectionConfirmOrDecline(UrlaubsantragConfirmRequest req)
        {
            // A single endpoint handles both accept and decline; the Decline flag in the body
            // chooses which.
            var request = new RestRequest($"Urlaubsantrag/selection", Method.Post);
            request.AddJsonBody(req);
            var response = await RestClient.ExecuteAsync(request);
            return response.IsSuccessful;
        }
    }
}
