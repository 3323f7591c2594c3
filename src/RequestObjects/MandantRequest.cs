/*
 * Empty request class that holds no values.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class MandantRequest
    {
    }
}
