/*
 * Exposes the server's Auftragszeit routes as async client calls on top of the plain repository
 * base. Each method queues a RestObject through RequestHandler.SendRequest and awaits its
 * Processed flag in a loopDelay polling loop. When a response is present, list and single results
 * are deserialized from its content, and the write calls report true. A missing response yields
 * null or false.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Models;

namespace ZeiterfassungSDK.Repositories {
    public class AuftragzeitRepository : RepositoryBase<AuftragzeitRepository, int, Auftragszeit> {
        public async Task<List<VerwaltungAuftragszeitDTO>> GetViewModel(string filter, string value) {
            // filter and value become consecutive path segments in that order. This is the only
            // call in these files that passes true as the second RestObject argument.
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{nameof(Auftragszeit)}/view/verwaltung/{filter}/{value}", Method.Get), true);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<List<VerwaltungAuftragszeitDTO>>(rObj.RestResponse!.Content!);
            }
            // Returns null rather than an empty list when no response came back.
            return default!;
        }
        
        public async Task<List<Auftragszeit>> GetAuftragszeitViewAsync() {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{nameof(Auftragszeit)}/UserView", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<List<Auftragszeit>>(rObj.RestResponse!.Content!);
            }
            return default!;
        }

        /// <summary>
        /// Declared nullable, so the null returned when no response arrives is explicit in the
        /// signature.
        /// </summary>
        public async Task<List<AZEMobileOverview>?> GetAuftragszeitbyDate(DateTime date) {
            // The date goes through ToZeiterfassungString(true), the day-level form, before being
            // appended to the ByDate route.
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Auftragszeit/view/Auftragszeit/ByDate/" + date.ToZeiterfassungString(true), Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<List<AZEMobileOverview>>(rObj.RestResponse!.Content!);
            }
            return default;
        }

        /// <summary>
        /// Takes no arguments, so the route carries no date or id and whatever scoping the server
        /// applies is decided on its side.
        /// </summary>
        public async Task<PzeAzeDataDTO?> GetZeiten() {
            var rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + $"Auftragszeit/zeiten", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<PzeAzeDataDTO>(rObj.RestResponse!.Content!);
            }
            return default;
        }
        
        public async Task<List<Auftragszeit>> GetExportView() {
            var rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Auftragszeit/ExportView", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<List<Auftragszeit>>(rObj.RestResponse!.Content!);
            }
            return default!;
        }
        
        /// <summary>
        /// key travels in the route and obj in the JSON body. Nothing here checks that they refer
        /// to the same record. The returned value is the server's deserialized copy, not the object
        /// that was passed in.
        /// </summary>
        public async Task<Auftragszeit> ModifyWithoutReset(int key, Auftragszeit obj) {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Auftragszeit/noreset/{key}", Method.Put));
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<Auftragszeit>(rObj.RestResponse!.Content!);
            }
            return default!;
        }
        
        /// <summary>
        /// Sends every entry in a single PUT request. The bool only says a response arrived and
        /// does not report per-item outcomes.
        /// </summary>
        public async Task<bool> ProcessMany(List<Auftragszeit> auftragszeits) {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{nameof(Auftragszeit)}/processMany", Method.Put));
            rObj.RestRequest.AddJsonBody(auftragszeits);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            return rObj.RestResponse != null;
        }
    }
}
