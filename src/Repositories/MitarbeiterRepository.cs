/*
 * Wraps the Mitarbeiter endpoints of the REST API in async methods that all follow one pattern.
 * Each method builds a RestObject around a RestRequest whose URL is Configuration.API_ROUTE plus a
 * Mitarbeiter route, attaches a JSON body if needed, and passes it to RequestHandler.SendRequest.
 * It then polls the Processed flag with Task.Delay(loopDelay) until it turns true. After that only
 * RestResponse is checked: a non-null response has its Content deserialized with Newtonsoft.Json
 * into the return type, while a null one yields null, false or PasswordChangeStatus.Other. The
 * status code is never inspected, so any response that arrives counts as success.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// Takes loopDelay from RepositoryArchivable and keeps no state of its own, so each call
    /// builds, sends and awaits its own RestObject independently of the others.
    /// </summary>
    public class MitarbeiterRepository : RepositoryArchivable<MitarbeiterRepository, int, Mitarbeiter>
    {
        /// <summary>
        /// Posts the whole PasswordChangeRequest as JSON and reads the reply as a
        /// PasswordChangeStatus; when no response arrives the caller gets
        /// PasswordChangeStatus.Other rather than an exception or null.
        /// </summary>
        public async Task<PasswordChangeStatus> ChangePassword(PasswordChangeRequest obj)
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Mitarbeiter/ChangePassword", Method.Post));
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);
            // Waits without blocking the thread; the loop ends only when Processed becomes true,
            // and this method sets no timeout of its own.
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            // Processed alone does not mean a reply exists; RestResponse stays null when none was
            // obtained, and that is the only failure this method tells apart.
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<PasswordChangeStatus>(rObj.RestResponse.Content);

            return PasswordChangeStatus.Other;
        }

        [Obsolete]
        public async Task<bool> ResetPassword(int MitarbeiterID, string Passwort, bool SuperAdmin = false)
        {
            // The optional "sa/" segment selects the super-admin route: ID 42 gives
            // .../Mitarbeiter/ResetPassword/sa/42 with SuperAdmin true and
            // .../Mitarbeiter/ResetPassword/42 otherwise.
            var admin = SuperAdmin ? "sa/" : string.Empty;
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Mitarbeiter/ResetPassword/{admin}{MitarbeiterID}", Method.Post));
            // Passing true makes RestSharp serialize the plain password string as a JSON string
            // value instead of sending it as raw JSON text.
            rObj.RestRequest.AddJsonBody(Passwort, true);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            // The reply body is not read; any received response, whatever its status, returns
            // true.
            if (rObj.RestResponse != null)
                return true;

            return false;
        }

        /// <summary>
        /// Same JSON POST shape as ChangePassword, but it only reports whether a response came
        /// back, not the server's verdict on the change.
        /// </summary>
        public async Task<bool> ResetPasswordV2(PasswordChangeRequest obj)
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Mitarbeiter/ResetPasswordV2", Method.Post));
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return true;

            return false;
        }

        /// <summary>
        /// Create posts to the request route, and Modify PUTs the same MitarbeiterRequest shape to
        /// that route with the ID appended; both return the Mitarbeiter from the reply, or null
        /// without a response.
        /// </summary>
        public async Task<Mitarbeiter> Create(MitarbeiterRequest obj)
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Mitarbeiter/request", Method.Post));
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<Mitarbeiter>(rObj.RestResponse.Content);

            return null;
        }

        public async Task<Mitarbeiter> Modify(int MitarbeiterID, MitarbeiterRequest obj)
        {
            // ID 7 gives .../Mitarbeiter/request/7 sent with PUT.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Mitarbeiter/request/{MitarbeiterID}", Method.Put));
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<Mitarbeiter>(rObj.RestResponse.Content);

            return null;
        }

        /// <summary>
        /// Returns null, not an empty list, when no response arrives; an empty list comes back only
        /// if the server sends one.
        /// </summary>
        public async Task<List<Mitarbeiter>> GetAllByFehlzeitenRegel(int FehlzeitenRegelID)
        {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Mitarbeiter/ByFehlzeitenRegel/{FehlzeitenRegelID}", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<Mitarbeiter>>(rObj.RestResponse.Content);

            return null;
        }

        public async Task<List<MitarbeiterAbteilungCheck>> GetAllCheckByAbteilung(int AbteilungID, int Filter)
        {
            // Both values go into the path in order, so AbteilungID 3 and Filter 1 give
            // .../Mitarbeiter/ByAbteilung/3/1; Filter is passed through unchanged.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Mitarbeiter/ByAbteilung/{AbteilungID}/{Filter}", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<MitarbeiterAbteilungCheck>>(rObj.RestResponse.Content);

            return null;
        }

        /// <summary>
        /// Import only reports whether a response arrived; the reply body is discarded.
        /// </summary>
        public async Task<bool> Import(MitarbeiterImportRequest obj)
        {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Mitarbeiter/import", Method.Post));
            rObj.RestRequest.AddJsonBody(obj);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return true;

            return false;
        }

        public async Task<List<Mitarbeiter>> GetAll(int MandantID)
        {
            // MandantID becomes the last path segment, so 5 gives .../Mitarbeiter/all/5.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Mitarbeiter/all/{MandantID}", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<Mitarbeiter>>(rObj.RestResponse.Content);

            return null;
        }

        public async Task<List<MitarbeiterFehlzeitenDTO>> GetWithFehlzeits(DateTime date)
        {
            // The date is formatted by ToZeiterfassungString before it goes into the URL path, as
            // in the other date-based calls of these repositories.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Mitarbeiter/WithFehlzeits/{date.ToZeiterfassungString()}", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<MitarbeiterFehlzeitenDTO>>(rObj.RestResponse.Content);

            return null;
        }

        /// <summary>
        /// The reply is read as a plain int and widened to int?, so null means only that no
        /// response arrived, never a missing value sent by the server.
        /// </summary>
        public async Task<int?> GetMinimumVerteilen(int MitarbeiterID)
        {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Mitarbeiter/MinimumVerteilen/{MitarbeiterID}", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<int>(rObj.RestResponse.Content);

            return null;
        }

        /// <summary>
        /// Returns once the request is Processed and reads nothing from the response, so the caller
        /// does not learn whether the toggle took effect.
        /// </summary>
        public async Task ToggleServiceAdmin(int mitarbeiterId)
        {
            // typeof(Mitarbeiter).Name yields "Mitarbeiter", so the route is
            // .../Mitarbeiter/toggleServiceAdmin/{id}, matching the literal routes above.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{typeof(Mitarbeiter).Name}/toggleServiceAdmin/{mitarbeiterId}", Method.Post));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
        }

        /// <summary>
        /// Sends a ServiceAdminRequest body, while ModifyServiceAdmin PUTs a whole Mitarbeiter to
        /// the same route with the ID appended; both return the Mitarbeiter in the reply, or null.
        /// </summary>
        public async Task<Mitarbeiter> CreateServiceAdmin(ServiceAdminRequest serviceAdminRequest)
        {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{typeof(Mitarbeiter).Name}/serviceAdmin", Method.Post));
            rObj.RestRequest.AddJsonBody(serviceAdminRequest);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<Mitarbeiter>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<Mitarbeiter> ModifyServiceAdmin(int mitarbeiterId, Mitarbeiter serviceAdmin)
        {
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{typeof(Mitarbeiter).Name}/serviceAdmin/{mitarbeiterId}", Method.Put));
            rObj.RestRequest.AddJsonBody(serviceAdmin);
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<Mitarbeiter>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<List<Mitarbeiter>> GetAllWithServiceAdmin()
        {
            // A parameterless GET; like the other list calls it returns null rather than an empty
            // list when no response arrives.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{typeof(Mitarbeiter).Name}/withServiceAdmin", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<Mitarbeiter>>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<List<MitarbeiterStammdatenDTO>> GetAllStammdatenDto()
        {
            // Same pattern as GetAllWithServiceAdmin, but the reply is read as
            // MitarbeiterStammdatenDTO items instead of full Mitarbeiter entities.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{typeof(Mitarbeiter).Name}/sdmDto", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<MitarbeiterStammdatenDTO>>(rObj.RestResponse.Content);
            return null;
        }
        public async Task<Mitarbeiter> Archive(int key, bool isInvisible)
        {
            // isInvisible is interpolated through bool.ToString, so key 7 with true gives
            // .../Mitarbeiter/archive/7/True; the PUT carries no body.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{typeof(Mitarbeiter).Name}/archive/{key}/{isInvisible}", Method.Put));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<Mitarbeiter>(rObj.RestResponse.Content);
            return null;
        }

        public async Task<List<Mitarbeiter>> GetAllByMonth(DateTime month)
        {
            // The whole DateTime is formatted by ToZeiterfassungString; the method itself does not
            // reduce it to the first day of the month.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}{typeof(Mitarbeiter).Name}/byMonth/{month.ToZeiterfassungString()}", Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed)
            {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<Mitarbeiter>>(rObj.RestResponse.Content);

            return null;
        }
    }
}
