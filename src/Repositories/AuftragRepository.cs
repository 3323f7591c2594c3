/*
 * Wraps the server's Auftrag routes as async client calls built on the archivable repository base.
 * Each method builds a RestRequest under Configuration.API_ROUTE, wraps it in a RestObject, passes
 * it to RequestHandler.SendRequest and then polls the object's Processed flag every loopDelay
 * until it becomes true. A non-null RestResponse counts as success. Read calls then deserialize
 * the response content with Newtonsoft.Json, and write calls return true. A null response yields
 * default, which is null for the object and list results and false for the bool results.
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
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.RequestObjects;


namespace ZeiterfassungSDK.Repositories {
    public class AuftragRepository : RepositoryArchivable<AuftragRepository, int, Auftrag> {
        /// <summary>
        /// Declared with new, so it hides any inherited member with this signature; a call made
        /// through a base-typed reference does not reach this method.
        /// </summary>
        public new async Task<Auftrag> GetSingleByAuftragsnummer(string aufnum) {
            var rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Auftrag/ByAuftragsnummer/" + aufnum, Method.Get));
            RequestHandler.SendRequest(rObj);
            // Awaiting Task.Delay between checks yields the caller's thread instead of spinning.
            // There is no timeout in this loop, so the task completes only once Processed turns
            // true.
            while (!rObj.Processed) {
                await Task.Delay(loopDelay);
            }
            // The content is dereferenced with the null-forgiving operator, so a response object
            // is taken to always carry a body.
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<Auftrag>(rObj.RestResponse!.Content!);
            }

            return default;
        }
        
        public async Task<List<AuftragTag>> GetZuordnungOverview(DateTime Monat) {
            // Month-based routes in these files (this one, the month overload of
            // GetViewAuswertungAuftrag and the DATEV export) format their date with
            // ToZeiterfassungString(false), while day-based routes such as GetDto pass true.
            var rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + nameof(Auftrag) + "/GetZuordnung/" + Monat.ToZeiterfassungString(false),
                Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<List<AuftragTag>>(rObj.RestResponse!.Content!);
            }
            // default! hands back null despite the non-nullable return type, so callers must
            // null-check the list.
            return default!;
        }
        
        /// <summary>
        /// The whole list is sent as one JSON body. The result only reports whether a response
        /// arrived; the response body is never read.
        /// </summary>
        public async Task<bool> SetZuordnung(List<AuftragTagRequest> obj) {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + nameof(Auftrag) + "/SetZuordnung", Method.Post));
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            return rObj.RestResponse != null;
        }
        
        /// <summary>
        /// Uses POST rather than DELETE, with the same body shape as SetZuordnung.
        /// </summary>
        public async Task<bool> DeleteZuordnung(List<AuftragTagRequest> obj) {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + nameof(Auftrag) + "/DeleteZuordnung", Method.Post));
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            return rObj.RestResponse != null;
        }
        
        public async Task<ICollection<AuswertungAuftragDTO>> GetViewAuswertungAuftrag(int AuftragID) {
            // The overload without a month asks for the evaluation of the Auftrag with no month
            // segment in the route.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{nameof(Auftrag)}/view/auswertung/{AuftragID}", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            if (rObj.RestResponse != null) {
                // The data is deserialized as a List and returned through the ICollection
                // interface.
                return JsonConvert.DeserializeObject<List<AuswertungAuftragDTO>>(rObj.RestResponse!.Content!);
            }
            return default!;
        }
        
        public async Task<ICollection<AuswertungAuftragDTO>> GetViewAuswertungAuftrag(int AuftragID, DateTime month) {
            // Same route as the overload above, with the formatted month appended as an extra path
            // segment.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{nameof(Auftrag)}/view/auswertung/{AuftragID}/{month.ToZeiterfassungString(false)}", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<List<AuswertungAuftragDTO>>(rObj.RestResponse!.Content!);
            }
            return default!;
        }
        
        public async Task<List<Auftrag>> GetCurrent() {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + nameof(Auftrag) + "/current", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<List<Auftrag>>(rObj.RestResponse!.Content!);
            }
            return default!;
        }

        /// <summary>
        /// Unlike the month routes, this one passes true to ToZeiterfassungString, so the date is
        /// sent in the day-level form.
        /// </summary>
        public async Task<AuftragsDTO> GetDto(DateTime date) {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + $"Auftrag/dto/" + date.ToZeiterfassungString(true), Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<AuftragsDTO>(rObj.RestResponse!.Content!);
            }
            return default!;
        }
    }
}
