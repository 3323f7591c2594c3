/*
 * Sign-in answer, kept as the held token or the session.
 */
namespace ZeiterfassungSDK.Classes
{
    public class AuthenticateResponse
    {
        public int MitarbeiterID { get; set; }
        public string JwtToken { get; set; }
        public string RefreshToken { get; set; }
    }
}
