/*
 * Event data for RestExceptionEventHandler: an error title, the HTTP status, the URI and the
 * response content.
 */
using System;
using System.Net;

namespace ZeiterfassungSDK.Classes
{
    public class RestExceptionEventArgs : EventArgs
    {
        public string ErrorTitle { get; set; }
        public HttpStatusCode HttpStatusCode { get; set; }
        public string Uri { get; set; }
        public string Content { get; set; }
    }
}
