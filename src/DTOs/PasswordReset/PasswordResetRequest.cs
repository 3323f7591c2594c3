/*
 * Carries only the Email of a password reset.
 */
namespace ZeiterfassungSDK.DTOs.PasswordReset
{
    public class PasswordResetRequest
    {
        public string Email { get; set; }
    }
}
