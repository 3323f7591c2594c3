/*
 * Pairs a Token string with the new Password string.
 */
namespace ZeiterfassungSDK.DTOs.PasswordReset
{
    public class PasswortChangeRequest
    {
        public string Token { get; set; }
        public string Password { get; set; }
    }
}
