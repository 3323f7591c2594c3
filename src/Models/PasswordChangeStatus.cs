/*
 * Three outcomes, where OK is zero and therefore the default.
 */
namespace ZeiterfassungSDK.Models
{
    public enum PasswordChangeStatus
    {
        OK,
        FEHLER,
        Other
    }
}
