/*
 * Request class that declares no members and holds no data.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class UrlaubsantragTanssRequest
    {
    }
}
