/*
 * Empty request class with no properties declared.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class AbwesenheitTanssRequest
    {
    }
}
