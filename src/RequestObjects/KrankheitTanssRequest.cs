/*
 * Request class with no members declared.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class KrankheitTanssRequest
    {
    }
}
