/*
 * Request class with no members, so it holds nothing.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class AuftragTagRequest
    {
    }
}
