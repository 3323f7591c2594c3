/*
 * Request class with no members and no data.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class PasswordChangeRequest
    {
    }
}
