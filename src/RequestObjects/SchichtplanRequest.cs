/*
 * Request class that carries no data, since it declares no members.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class SchichtplanRequest
    {
    }
}
