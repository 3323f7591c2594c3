using System;
using System.Net;
using RestSharp;

namespace ZeiterfassungSDK.Classes
{
    /// <summary>
    /// A request queued with RequestHandler, with the state the queue keeps for it.
    /// </summary>
    public class RestObject
    {
        public RestObject(RestRequest restRequest, bool skippable = false)
        {
            RestRequest = restRequest;
            Skippable = skippable;
        }

        public RestRequest RestRequest { get; set; }
        /// <summary>
        /// Set only for a 200 or 201 answer.
        /// </summary>
        public RestResponse RestResponse { get; set; }
        public HttpStatusCode HttpStatusCode { get; set; }
        /// <summary>
        /// A skippable request is dropped from the queue when another one is sent.
        /// </summary>
        public bool Skippable { get; set; }
        public bool Processed { get; set; }
        public bool TriedTokenRefresh { get; set; }
        public int Attempts { get; set; }

        /// <summary>
        /// Timeout of the request in milliseconds.
        /// </summary>
        public int RequestTimeout
        {
            get => (int)(RestRequest.Timeout?.TotalMilliseconds ?? 0);
            set => RestRequest.Timeout = TimeSpan.FromMilliseconds(value);
        }
    }
}
