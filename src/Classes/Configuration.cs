namespace ZeiterfassungSDK.Classes
{
    /// <summary>
    /// Server settings of the static stack. API_ENDPOINT is the server's base URL, for example
    /// "http://127.0.0.1:5000/"; the API and auth routes are derived from it.
    /// </summary>
    public static class Configuration
    {
        public const string API_ROUTE = "api/";
        public const string AUTH_ROUTE = "auth/";

        public static string API_ENDPOINT { get; set; }

        public static string ApiURI => API_ENDPOINT + API_ROUTE;

        public static string AuthURI => API_ENDPOINT + AUTH_ROUTE;
    }
}
