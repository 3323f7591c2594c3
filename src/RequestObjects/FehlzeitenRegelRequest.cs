/*
 * Empty request class carrying no data.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class FehlzeitenRegelRequest
    {
    }
}
