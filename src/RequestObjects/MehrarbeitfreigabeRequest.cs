/*
 * Request class that declares no properties and carries nothing.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class MehrarbeitfreigabeRequest
    {
    }
}
