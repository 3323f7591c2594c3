/*
 * Registers a device as a terminal and sends terminal bookings, interruptions and configuration
 * requests to the API. Registration runs in two steps. First the credentials are posted to
 * Configuration.AuthURI. Then the returned JWT is sent as a bearer token to the v2 register route
 * on a short-lived client for Configuration.ApiURI, and success raises OnDeviceRegistered. All
 * other calls use the wrapped client of the injected AuthenticatedRestClient. Status 0, meaning no
 * HTTP answer arrived, is treated separately as backend unreachable or offline.
 */
using Newtonsoft.Json;
using RestSharp;
using System.Net;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.DependencyInjection.Conf;
using System;
using System.Collections.Concurrent;
using ZeiterfassungSDK.DependencyInjection.Base;
using System.Drawing;

namespace ZeiterfassungSDK.DependencyInjection.Terminal
{
    public class TerminalManagementService
    {
        private AuthenticatedRestClient _client;

        /// <summary>
        /// A thread-safe queue of booking DTOs exposed to callers; ConcurrentQueue lets several
        /// threads enqueue and dequeue without extra locking.
        /// </summary>
        public ConcurrentQueue<DTOs.TerminalBuchenDTO> FailedBookings = new ConcurrentQueue<DTOs.TerminalBuchenDTO>();

        public TerminalManagementService(AuthenticatedRestClient client)
        {
            _client = client;
        }

        /// <summary>
        /// The event is static, so a handler attached once receives registrations from every
        /// instance. It is raised with the returned DTO before RegisterTerminalV2 returns.
        /// </summary>
        public static event EventHandler<DTOs.TerminalRegistrationDTO> OnDeviceRegistered;

        /// <summary>
        /// Registriert den Authentifizierten Benutzer als Terminal.
        /// </summary>
        /// <exception cref="AccessViolationException"></exception>
        /// <exception cref="TimeoutException"></exception>
        public async Task<DTOs.TerminalRegistrationDTO> RegisterAuthorizedTerminal(AuthenticateRequest auth)
        {
            using var authClient = new RestClient(Configuration.AuthURI);
            var request = new RestRequest("authenticate", Method.Post);
            request.AddJsonBody(auth);

            var authres = await authClient.ExecuteAsync<AuthenticateResponse>(request);
            // Every unsuccessful authentication, whether from wrong credentials or an unreachable
            // server, is reported as the same AccessViolationException asking the user to check
            // the login data.
            if (!authres.IsSuccessful)
            {
                throw new AccessViolationException("Bitte Anmeldedaten prüfen.");
            }
            return await this.RegisterTerminalV2(authres.Data);
        }

        private async Task<DTOs.TerminalRegistrationDTO> RegisterTerminalV2(AuthenticateResponse auth)
        {

            using var client = new RestClient(Configuration.ApiURI);

            var request = new RestRequest("Terminal/v2/register", Method.Post);

            // The JWT is set as the Authorization header by hand because this fresh client has no
            // authenticator. If authentication returned no data, the header is just "Bearer ".
            request.AddParameter(
                "Authorization",
                $"Bearer {auth?.JwtToken}",
                ParameterType.HttpHeader,
                true
                );

            var response = await client.ExecuteAsync<DTOs.TerminalRegistrationDTO>(request);
            if (response.IsSuccessful)
            {
                OnDeviceRegistered?.Invoke(this, response?.Data);
                return response?.Data;
            }
            else
            {
                // Status 0 means no HTTP status was received, for example when the server cannot
                // be reached, and is reported as a TimeoutException. Every other failure status is
                // reported as missing permission.
                if (response.StatusCode == 0)
                {
                    throw new TimeoutException("Das Backend ist nicht verfügbar.");
                }

                throw new AccessViolationException("Sie Sind nicht berechtigt Terminals zu registrieren.");

            }
        }

        /// <summary>
        /// Wird genutzt für die Unterbrechungsbuchung
        /// wird nicht mehr genutzt in der version 2 der API
        /// </summary>
        [Obsolete]
        public async Task<Models.Buchungsstatus> TerminalUnterbrechung(string terminal, string NFCTagID)
        {
            var req = new RestRequest("Terminal/unterbrechung", Method.Post);


            try
            {
                req.AddJsonBody(new DTOs.TerminalUnterbrechungDTO() { Seriennummer = terminal, Ausweisnummer = NFCTagID });

                // Data is returned without checking IsSuccessful, so after a failed call the
                // caller gets whatever RestSharp deserialized, possibly null.
                var response = await _client.Client.ExecuteAsync<Models.Buchungsstatus>(req);

                return response.Data;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Wird genutzt für die Unterbrechungsbuchung
        /// wird nicht mehr genutzt in der version 2 der API
        /// </summary>
        [Obsolete]
        public async Task<Models.Buchungsstatus> TerminalStopUnterbrechungCustom(string terminal, string NFCTagID, int dauer)
        {
            var req = new RestRequest("Terminal/StopUnterbrechungCustom", Method.Post);


            try
            {
                // Same body as the interruption call plus Dauer; Data is again returned without a
                // success check.
                req.AddJsonBody(new DTOs.TerminalUnterbrechungDTO() 
                { 
                    Seriennummer = terminal, 
                    Ausweisnummer = NFCTagID, 
                    Dauer = dauer 
                });

                var response = await _client.Client.ExecuteAsync<Models.Buchungsstatus>(req);

                return response.Data;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Wird aktuell in der Buchungsstation genutzt
        /// </summary>
        [Obsolete]

        public async Task<DTOs.TerminalBuchenDTO> CreateTerminalBuchung(DTOs.TerminalBuchenDTO buchenDTO)

        {
            var req = new RestRequest("Terminal/buchen", Method.Post);
            // The 2500 ms limit bounds how long a booking waits. A timed-out request ends with
            // status 0 and takes the offline branch below.
            req.Timeout = TimeSpan.FromMilliseconds(2500);

            try
            {
                req.AddJsonBody(buchenDTO);
                req.RequestFormat = DataFormat.Json;

                var response = await _client.Client.ExecuteAsync(req);



                // Status mapping: 403 throws. 201 and 200 deserialize the body with
                // Newtonsoft.Json into a new DTO. 204 and 404 return null. 0 returns the input DTO
                // marked offline. 400 throws NotImplementedException. Anything else throws with
                // RestSharp's error message.
                if (response.StatusCode == HttpStatusCode.Forbidden)
                {
                    throw new AccessViolationException("Resource not Accessable");
                }

                if (response.StatusCode == HttpStatusCode.Created)
                {
                    return JsonConvert.DeserializeObject<DTOs.TerminalBuchenDTO>(response.Content);
                }
                else if (response.StatusCode == HttpStatusCode.OK)
                {
                    return JsonConvert.DeserializeObject<DTOs.TerminalBuchenDTO>(response.Content);
                }
                else if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    return null;
                }
                else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                else if (response.StatusCode == 0)
                {
                    // In the offline case the caller's own DTO is changed in place: it is flagged
                    // Online = false and given a yellow, unsuccessful status with the message
                    // "Offline Speicherung". It is then returned, so the caller receives the same
                    // instance it passed in.
                    buchenDTO.Online = false;

                    Models.Buchungsstatus status = new Models.Buchungsstatus
                    {
                        Farbe = Color.Yellow.ToArgb(),
                        Meldung = "Offline Speicherung",
                        Name = "Ausweis",
                        Erfolgreich = false
                    };

                    buchenDTO.Buchungsstatus = status;
                    return buchenDTO;
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    throw new NotImplementedException("Der Server Controller unterstützt diese Funktion nicht");
                }
                else
                {
                    throw new Exception("Ungültige Antwort erhalten. " + response.ErrorMessage);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<Core.Classes.TerminalConfiguration> GetConfig(string serial)
        {
            var req = new RestRequest("Terminal/config", Method.Get);
            // For a GET, AddParameter's default parameter type puts seriennummer into the query
            // string.
            req.AddParameter("seriennummer", serial);
            var response = await _client.Client.ExecuteAsync<Core.Classes.TerminalConfiguration>(req);
            if (response.IsSuccessful)
            {
                return response?.Data;
            }

            return null;
        }

    }
}
