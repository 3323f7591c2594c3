/*
 * Empty request class declaring no properties.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class PausenGruppeRequest
    {
    }
}
