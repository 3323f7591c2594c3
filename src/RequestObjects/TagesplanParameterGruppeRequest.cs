/*
 * Request class that declares no fields or properties.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class TagesplanParameterGruppeRequest
    {
    }
}
