/*
 * Request class that declares no members and carries no data.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class AbteilungRequest
    {
    }
}
