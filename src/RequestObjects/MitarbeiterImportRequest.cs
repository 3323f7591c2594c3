/*
 * Request class with no members, so it holds no data.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class MitarbeiterImportRequest
    {
    }
}
