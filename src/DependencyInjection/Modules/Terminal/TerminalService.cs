/*
 * Sends terminal bookings to the server and keeps a local cache of bookings made while the server
 * cannot be reached. A booking that gets no HTTP response is marked offline and handed to the
 * cache processing service. A 15-second timer started in the constructor then takes one cached
 * entry per tick and resends it through the async post, which stores the server's reply for
 * offline entries. Each async post tells the offline-mode subscriber whether the server answered
 * and how many entries the queue reports. Terminal configuration is fetched the same way and falls
 * back to the cached copy when offline.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using ZenraRo.Zeiterfassung.Caching.Interfaces;
using ZeiterfassungSDK.Core;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Models;
using System.Timers;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Terminal
{
    public class TerminalService : AuthenticatedServiceBase
    {
        private ICacheProcessingService _CacheProcessingService;
        /// <summary>
        /// Backing delegate for OnOfflineModeChanged; within this class only the async post raises
        /// it.
        /// </summary>
        private event EventHandler<OfflineModeStateChangedEventArgs> _offlineModeChanged;

        /// <summary>
        /// Wird ausgelöst, wenn sich der Online-Status ändert
        /// </summary>
        public event EventHandler<OfflineModeStateChangedEventArgs> OnOfflineModeChanged
        {
            add
            {
                // Every add replaces what was subscribed before: the field is cleared whenever a
                // handler exists or the new value is itself multicast, so afterwards only the
                // delegates of the latest value are called.
                if (_offlineModeChanged != null || value.GetInvocationList().Length > 1)
                {
                    _offlineModeChanged = null;
                }
                _offlineModeChanged += value;
            }
            remove
            {
                _offlineModeChanged -= value;
            }
        }
        /// <summary>
        /// Fires every 15,000 ms (15 s) while running, and each tick works off at most one cached
        /// booking.
        /// </summary>
        private System.Timers.Timer _timer = new System.Timers.Timer(15000);

        public TerminalService(AuthenticatedRestClient client, ICacheProcessingService cacheProcessing) : base(client)
        {
            _CacheProcessingService = cacheProcessing;
            // The cache timer runs as soon as the service is built. A further call to
            // StartOfflineVerabeitung keeps the one Elapsed handler.
            StartOfflineVerabeitung();
        }

        /// <summary>
        /// Erstellt eine Buchung(V2)
        /// </summary>
        /// <param name="terminalBuchenV2DTO"></param>
        /// <returns></returns>
        /// <exception cref="AccessViolationException">Es fehlt die nötige Berechtigung</exception>
        public TerminalBuchenV2DTO PostTerminalBuchungV2(TerminalBuchenV2DTO terminalBuchenV2DTO)
        {
            var request = new RestRequest("Terminal/v2/buchen", Method.Post);
            request.AddJsonBody(terminalBuchenV2DTO);
            var response = RestClient.Execute<TerminalBuchenV2DTO>(request);

            // Status checks run in this order: 403 throws, 200 or 201 succeeds, 404 and 204 give
            // null, 0 means no HTTP response and caches the booking, and 400 or any other code
            // throws.
            if (response.StatusCode == HttpStatusCode.Forbidden)
            {
                throw new AccessViolationException("Resource not Accessable");
            }
            else if (response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.OK)
            {
                if (terminalBuchenV2DTO.Online == false)
                {
                    // Only bookings already marked offline, such as replays from the cache, get
                    // the reply stored; the status is saved by its enum name, e.g. "OK" or
                    // "Created".
                    _CacheProcessingService.SaveResponse(terminalBuchenV2DTO, response.StatusCode.ToString());
                }
                // Restarts the timer after a successful send so cached bookings are sent again.
                _timer.Start();
                return JsonConvert.DeserializeObject<TerminalBuchenV2DTO>(response.Content);
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
                return null;
            else if (response.StatusCode == HttpStatusCode.NoContent)
                return null;

            else if (response.StatusCode == 0)
            {
                // Marking the booking offline means a later successful resend stores its reply
                // instead of dropping it.
                if (terminalBuchenV2DTO.Online == true)
                {
                    terminalBuchenV2DTO.Online = false;
                }

                // The status returned to the caller is yellow as an ARGB int, with Erfolgreich
                // false in this synchronous variant.
                Buchungsstatus buchungsstatus = new Buchungsstatus
                {
                    Farbe = System.Drawing.Color.Yellow.ToArgb(),
                    Meldung = "Offline Speicherung",
                    Name = "Ausweis",
                    Erfolgreich = false
                };
                terminalBuchenV2DTO.Buchungsstatus = buchungsstatus;
                // The caller gets its own booking back rather than a server reply, and the cache
                // holds it for the timer to resend.
                _CacheProcessingService.AddToCache(terminalBuchenV2DTO);
                return terminalBuchenV2DTO;
            }
            else if (response.StatusCode == HttpStatusCode.BadRequest)
                throw new NotImplementedException("Der Server Controller unterstützt diese Funktion nicht");
            else
                throw new Exception("Ungültige Antwort erhalten. " + response.ErrorMessage);
        }
        /// <summary>
        /// Erstellt eine Buchung(V2)
        /// </summary>
        /// <param name="terminalBuchenV2DTO"></param>
        /// <returns></returns>
        /// <exception cref="AccessViolationException">Es fehlt die nötige Berechtigung</exception>
        public async Task<TerminalBuchenV2DTO> PostTerminalBuchungV2Async(TerminalBuchenV2DTO terminalBuchenV2DTO)
        {
            var request = new RestRequest("Terminal/v2/buchen", Method.Post);
            request.AddJsonBody(terminalBuchenV2DTO);
            // Waits at most 6 seconds; RestSharp reports a timeout with status code 0, so the
            // booking then falls into the offline branch.
            request.Timeout = TimeSpan.FromMilliseconds(6000);
            RestResponse<TerminalBuchenV2DTO> response = await RestClient.ExecuteAsync<TerminalBuchenV2DTO>(request);

            if (response.StatusCode == HttpStatusCode.Forbidden)
            {
                throw new AccessViolationException("Resource not Accessable");
            }
            else if (response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.OK)
            {
                // The reply is parsed before the offline check so its Buchungsstatus can be copied
                // onto the booking whose response is stored.
                var resp = JsonConvert.DeserializeObject<TerminalBuchenV2DTO>(response.Content);
                if (terminalBuchenV2DTO.Online == false)
                {
                    terminalBuchenV2DTO.Buchungsstatus = resp.Buchungsstatus;
                    await _CacheProcessingService.SaveResponseAsync(terminalBuchenV2DTO, response.StatusCode.ToString());
                }
                // Any 200 or 201 reply reports online, together with the count the cache queue
                // gives after saving.
                _offlineModeChanged?.Invoke(this, new OfflineModeStateChangedEventArgs(true, _CacheProcessingService.GetQueue()));
                return resp;
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
            else if (response.StatusCode == HttpStatusCode.NoContent)
            {
                return null;
            }
            else if (response.StatusCode == 0)
            {
                // Only a booking that was online is cached; one already offline, such as a cached
                // entry the timer is resending, is returned without being passed to AddToCache
                // again.
                if (terminalBuchenV2DTO.Online == true)
                {
                    terminalBuchenV2DTO.Online = false;

                    // Unlike the synchronous post, this status has Erfolgreich set to true.
                    Buchungsstatus buchungsstatus = new Buchungsstatus
                    {
                        Farbe = System.Drawing.Color.Yellow.ToArgb(),
                        Meldung = "Offline Speicherung",
                        Name = "Ausweis",
                        Erfolgreich = true
                    };
                    terminalBuchenV2DTO.Buchungsstatus = buchungsstatus;
                    _CacheProcessingService.AddToCache(terminalBuchenV2DTO);
                }
                // Raised on every status-0 reply, whether or not the booking was newly cached.
                _offlineModeChanged?.Invoke(this, new OfflineModeStateChangedEventArgs(false, _CacheProcessingService.GetQueue()));
                return terminalBuchenV2DTO;
            }
            else if (response.StatusCode == HttpStatusCode.BadRequest)
                throw new NotImplementedException("Der Server Controller unterstützt diese Funktion nicht");
            else
                throw new Exception("Ungültige Antwort erhalten. " + response.ErrorMessage);
        }

        /// <summary>
        /// Leert den kompletten Cache.
        /// </summary>
        public void clearcache()
        {
            _CacheProcessingService.ClearCache();
        }

        /// <summary>
        /// Arbeitet Cache ab
        /// </summary>
        private async void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps further ticks from starting while this one awaits the network;
            // the 15 s wait begins again only after the send finishes.
            _timer.Stop();
            int itemsOnQueue = _CacheProcessingService.GetQueue();
            // A null entry means there is nothing to send, and the timer just restarts.
            TerminalBuchenV2DTO item = await _CacheProcessingService.GetNextCacheEntry();
            if (item != null)
            {
                // Resending goes through the normal async post, so the cache's Online flag decides
                // whether the reply is saved. A refusal is saved as the answer, so the next cached
                // booking follows and the timer goes on.
                try
                {
                    await PostTerminalBuchungV2Async(item);
                }
                catch (Exception ex)
                {
                    // Exceptions here come from the post's 403, 400 or unexpected-status branches,
                    // and their message becomes the stored response.
                    await _CacheProcessingService.SaveResponseAsync(item, ex.Message);
                }
            }
            _timer.Start();
        }

        /// <summary>
        /// Startet die Offline Abarbeitung
        /// </summary>
        public void StartOfflineVerabeitung()
        {
            // Removing a handler that was never added does nothing, so this order also works on
            // the first call.
            _timer.Elapsed -= _timer_Elapsed;
            _timer.Elapsed += _timer_Elapsed;
            _timer.Start();
        }

        /// <summary>
        /// Stoppt die Offline Abarbeitung
        /// </summary>
        public void StopOfflineVerabeitung()
        {
            // With the handler detached, the timer does no cache work even if a later successful
            // synchronous post starts it again.
            _timer.Elapsed -= _timer_Elapsed;
            _timer.Stop();
        }

        /// <summary>
        /// Holt, wenn online, die Konfiguration von der API und speichert es im Offline-Speicher.
        /// </summary>
        /// <param name="serial"></param>
        /// <returns></returns>
        public async Task<List<TerminalConfigurationV2>> GetConfig(string serial)
        {
            List<TerminalConfigurationV2> terminalconfig = new List<TerminalConfigurationV2>();
            RestRequest request = new RestRequest("Terminal/v2/config");
            request.AddQueryParameter("seriennummer", serial);
            // A short 2.5 s timeout lets an unreachable server fall back to the cached
            // configuration quickly.
            request.Timeout = TimeSpan.FromMilliseconds(2500);
            RestResponse<List<TerminalConfigurationV2>> response = await RestClient.ExecuteAsync<List<TerminalConfigurationV2>>(request);
            // On a 200 or 201 reply the fresh list is saved to the cache before it is returned.
            if (response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.OK)
            {
                terminalconfig = JsonConvert.DeserializeObject<List<TerminalConfigurationV2>>(response.Content);
                await _CacheProcessingService.SaveConfig(terminalconfig);
                return terminalconfig;
            }
            // Status 0, meaning no HTTP response, reads the configuration for this serial from the
            // cache.
            if (response.StatusCode == 0)
            {
                terminalconfig = await _CacheProcessingService.GetConfig(serial);
                return terminalconfig;
            }
            // Any other status, e.g. 404, returns the empty list created at the start, not null.
            return terminalconfig;
        }
    }
    /// <summary>
    /// Event Structure of Offline Event
    /// </summary>
    public class OfflineModeStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Konstruktor der Offline Klasse
        /// </summary>
        /// <param name="isOnline"></param>
        /// <param name="openBookingCount"></param>
        public OfflineModeStateChangedEventArgs(bool isOnline, int openBookingCount)
        {
            IsOnline = isOnline;
            OpenBookingCount = openBookingCount;
        }

        /// <summary>
        /// Verbindung zum Webserver
        /// </summary>
        public bool IsOnline { get; set; }

        /// <summary>
        /// Anzahl der Bearbeiten Buchungen im Speicher
        /// </summary>
        public int OpenBookingCount { get; set; }
    }
}
