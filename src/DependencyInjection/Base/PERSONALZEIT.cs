/*
 * Route name constant equal to the default endpoint name of Personalzeit.
 */
namespace ZeiterfassungSDK.DependencyInjection.Base
{
    public static class PERSONALZEIT
    {
        public const string ENDPOINT = "Personalzeit";
    }
}
