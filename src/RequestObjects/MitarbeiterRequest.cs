/*
 * Empty request class that declares no fields.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class MitarbeiterRequest
    {
    }
}
