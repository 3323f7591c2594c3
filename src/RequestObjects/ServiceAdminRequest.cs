/*
 * Empty request class with no members.
 */
namespace ZeiterfassungSDK.RequestObjects
{
    public class ServiceAdminRequest
    {
    }
}
