/*
 * Queues RestSharp requests in one static list and sends them one at a time. SendRequest drops
 * queued items that share the new item's resource or are marked Skippable, appends the new item
 * and raises RequestAdded. That event's handler starts HandleQueue unless a loop is already
 * running. The loop takes the head item, refreshes the token when needed, sets the auth headers,
 * executes the call and lets HandleResponse mark the item Processed; processed items are then
 * removed, and an item left unprocessed is sent again. A 200 ms timer reads the shared stopwatch
 * to raise RequestPending for slow calls.
 */
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ZeiterfassungSDK.Authentication;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Helper;

namespace ZeiterfassungSDK.Handler
{
    public static class RequestHandler
    {
        #region Properties
        /// <summary>
        /// When set, requests carry an ApiKey header instead of a bearer token, and the date-based
        /// token refresh is skipped.
        /// </summary>
        public static string ApiKey { get; set; }
        /// <summary>
        /// Sent as the Code header, only together with ApiKey and only when not empty.
        /// </summary>
        public static string Ausweis { get; set; }
        /// <summary>
        /// The queue; the item sent next is always the one at index 0.
        /// </summary>
        private static List<RestObject> Objects { get; set; } = new List<RestObject>();
        private static RestClient Client { get; set; }
        private static Task HandleQueueTask { get; set; }
        private static int MaxAttempts { get; } = 2;
        private static System.Timers.Timer Timer {  get; set;}
        /// <summary>
        /// Restarted for each call or token refresh; Timer_Elapsed reads it to decide whether the
        /// current call counts as slow.
        /// </summary>
        private static Stopwatch Watch {  get; set;}
        #endregion

        #region Constructor
        static RequestHandler()
        {
            // The timer is created here, but it only runs while a call or a token refresh is in
            // progress.
            SetTimer();
            RequestAdded += RequestHandler_RequestAdded;
        }
        #endregion

        #region EventHandler
        public static event RestExceptionEventHandler RestException;

        public static event RequestPendingEventHandler RequestPending;
        public static event RequestFinishedEventHandler RequestFinished;
        private static event RequestAddedEventHandler RequestAdded;
        #endregion

        #region Methods
        private static void SetTimer()
        {
            Timer = new(200);
            Timer.Elapsed += Timer_Elapsed;
        }

        public static void SendRequest(RestObject obj)
        {
            if (Objects.Count > 0)
            {
                // Walking backwards keeps indexes valid while items are removed. A queued item for
                // the same resource is replaced by the new one. Marking it Processed also makes
                // the loop skip response handling if that item is the one currently in flight.
                for(int i = Objects.Count - 1; i >= 0; i--)
                {
                    var x = Objects[i];
                    if(x.RestRequest.Resource.Equals(obj.RestRequest.Resource) || x.Skippable)
                    {
                        x.Processed = true;
                        Objects.Remove(x);
                    }
                }
            }

            Objects.Add(obj);
            RequestAdded?.Invoke();
        }

        public static void InvokeTimeoutEvent(string Uri)
        {
            var args = new RestExceptionEventArgs
            {
                ErrorTitle = "Timeout",
                Uri = Uri
            };
            RestException?.Invoke(args);
        }

        public static void InvokeLoadingEvent(bool finished)
        {
            if (finished)
                RequestFinished?.Invoke();
            else
                RequestPending?.Invoke();
        }

        private static async Task HandleQueue()
        {
            while (Objects.Count > 0)
            {
                RestObject obj = Objects.FirstOrDefault();
                // A null entry at the head causes the whole queue to be replaced with an empty
                // list.
                if (obj != null)
                {
                    if (obj.Attempts < MaxAttempts)
                    {
                        obj.Attempts++;
                        //Prüfen, ob das Token läuft
                        if (!obj.TriedTokenRefresh && !LoginHelper.IsRefreshTokenValidByDate() && string.IsNullOrWhiteSpace(ApiKey))
                        {
                            // Set before the refresh so that the date check runs only once per
                            // item. If the refresh fails, the item is dropped below, together with
                            // any other items that a timeout has marked.
                            obj.TriedTokenRefresh = true;
                            if (!await UpdateToken(obj.RestRequest.Resource))
                            {
                                obj.Processed = true;
                                Objects.RemoveAll(x => x.Processed);
                                continue;
                            }
                        }

                        // Copied with ToList so parameters can be removed while iterating; this
                        // keeps a resent item from carrying a stale Authorization header next to
                        // the new one.
                        foreach (var existingAuth in obj.RestRequest.Parameters.Where(x => x.Name == "Authorization").ToList())
                        {
                            obj.RestRequest.Parameters.RemoveParameter(existingAuth);
                        }
                        if (string.IsNullOrWhiteSpace(ApiKey))
                            obj.RestRequest.AddHeader("Authorization", $"Bearer {AuthenticationHelper.JWTToken?.JwtToken}");
                        else
                        {
                            obj.RestRequest.AddHeader("ApiKey", ApiKey);
                            if(!string.IsNullOrEmpty(Ausweis))
                                obj.RestRequest.AddHeader("Code", Ausweis);
                        }

                        // Each call gets a new stopwatch, and the timer starts ticking so
                        // RequestPending can fire if the call runs past 2 seconds.
                        Watch = new();
                        Watch.Start();
                        Timer.Start();

                        RestResponse resp = await Client.ExecuteAsync(obj.RestRequest);

                        Timer.Stop();
                        Watch.Stop();
                        // Raised after every executed call, whatever the outcome.
                        if (RequestFinished != null)
                            RequestFinished();

                        // Skipped when SendRequest superseded the item during the call, or when
                        // another step has already marked it.
                        if (!obj.Processed)
                            await HandleResponse(obj, resp);

                        //remove processed items
                        Objects.RemoveAll(x => x.Processed);
                    }
                    else
                    {
                        // Attempts exhausted: after two sends the item leaves the queue without
                        // raising any event.
                        obj.Processed = true;
                        Objects.Remove(obj);
                    }
                }
                else
                    Objects = new List<RestObject>();
            }
        }

        /// <summary>
        /// Returns false only for the Timeout and Other statuses; Success and any other status
        /// return true. Timeout marks every queued item Processed and raises the timeout event for
        /// url, while Other raises the login mask. The stopwatch and timer cover the refresh just
        /// as they cover a normal call.
        /// </summary>
        private static async Task<bool> UpdateToken(string url)
        {
            //Update Token
            Watch = new();
            Watch.Start();
            Timer.Start();

            AuthenticationService.UpdateTokenStatus status = await SingletonBase<AuthenticationService>.Instance.UpdateToken();

            Timer.Stop();
            Watch.Stop();
            if (RequestFinished != null)
                RequestFinished();
            //Token Erneuerung hat nicht geklappt, Request muss aus dem Queue genommen werden
            if (status == AuthenticationService.UpdateTokenStatus.Success)
            {
                return true;
            }
            else if (status == AuthenticationService.UpdateTokenStatus.Timeout)
            {
                foreach (var item in Objects)
                    item.Processed = true;

                InvokeTimeoutEvent(url);
                return false;
            }
            else if (status == AuthenticationService.UpdateTokenStatus.Other)
            {
                await SingletonBase<AuthenticationHelper>.Instance.RaiseAuthenticationMask();
                return false;
            }
            return true;
        }

        private static async Task HandleResponse(RestObject obj, RestResponse resp)
        {
            obj.HttpStatusCode = resp.StatusCode;
            //Prüfen auf den Statuscode
            //Der Request ist tatsächlich fehlgeschlagen
            // Status 0 means no answer came at all, for example from an unreachable host.
            if (new ResponseStatus[] { ResponseStatus.TimedOut }.Contains(resp.ResponseStatus) || resp.StatusCode == 0)
            {
                // Every queued item is marked, obj included, so one timeout makes the loop discard
                // the whole queue.
                foreach (var item in Objects)
                    item.Processed = true;

                InvokeTimeoutEvent(obj.RestRequest.Resource);
            }
            else
            {
                switch (resp.StatusCode)
                {
                    //Request erfolgreich ausgeführt
                    case HttpStatusCode.OK:
                    case HttpStatusCode.Created:
                        // Only 200 and 201 keep the response on the item.
                        obj.RestResponse = resp;
                        obj.Processed = true;
                        break;
                    //Bad Request, vermutlich fehlerhafte Daten aus App Seite
                    case HttpStatusCode.BadRequest:
                    case HttpStatusCode.Forbidden:
                    case HttpStatusCode.InternalServerError:
                        // These errors end the item and pass the status, response URI and body to
                        // RestException subscribers.
                        obj.Processed = true;
                        //Exception an Client zurückgeben
                        if (RestException != null)
                            RestException(new RestExceptionEventArgs { ErrorTitle = resp.StatusCode.ToString(), HttpStatusCode = resp.StatusCode, Uri = resp.ResponseUri.ToString(), Content = resp.Content });
                        break;
                    //Nicht erlaubt, vermutlich falsche Endpoint oder falsche Methode
                    case HttpStatusCode.MethodNotAllowed:
                        obj.Processed = true;
                        //Exception an Client zurückgeben
                        if (RestException != null)
                            RestException(new RestExceptionEventArgs { ErrorTitle = resp.StatusCode.ToString(), HttpStatusCode = resp.StatusCode, Uri = resp.ResponseUri.ToString(), Content = resp.Content });
                        break;
                    case HttpStatusCode.Unauthorized:
                        //Falls wir schon probiert haben das Token zu erneuern, dann abbrechen
                        if (obj.TriedTokenRefresh)
                        {
                            obj.Processed = true;
                            await SingletonBase<AuthenticationHelper>.Instance.RaiseAuthenticationMask();
                            return;
                        }
                        obj.TriedTokenRefresh = true;
                        // After a refresh the item stays unprocessed, so the queue loop resends it
                        // with the new token while attempts remain; a failed refresh ends it.
                        if (!await UpdateToken(obj.RestRequest.Resource))
                            obj.Processed = true;
                        break;
                    //Alle anderen Fehler
                    default:
                        // Any other status, for example 404, ends the item silently; only
                        // HttpStatusCode keeps a record of it.
                        obj.Processed = true;
                        break;
                }
            }
        }
        #endregion

        #region EventHandler Methods
        /// <summary>
        /// Requests added while a loop is running are picked up by that loop, because it keeps
        /// going until the list is empty.
        /// </summary>
        private static async void RequestHandler_RequestAdded()
        {
            // Only one queue loop runs at a time. The client is rebuilt for each new loop, and the
            // previous one, no longer in use, is disposed.
            if (HandleQueueTask == null || HandleQueueTask.IsCompleted)
            {
                Client?.Dispose();
                Client = new RestClient(Configuration.API_ENDPOINT, configureSerialization: x => x.UseNewtonsoftJson());
                HandleQueueTask = HandleQueue();
                await HandleQueueTask;
            }
        }

        private static void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer ticks every 200 ms while it runs, so once a call passes 2 seconds,
            // RequestPending is raised again on each tick until the call ends.
            if(Watch != null &&  Watch.ElapsedMilliseconds > 2000 && RequestPending != null)
                RequestPending();
        }
        #endregion
    }
}
