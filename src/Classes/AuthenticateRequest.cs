/*
 * Credentials posted as the JSON body of both sign-in calls.
 */
namespace ZeiterfassungSDK.Classes
{
    public class AuthenticateRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
