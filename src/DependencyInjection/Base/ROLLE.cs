/*
 * Route name constant holding "Rolle".
 */
namespace ZeiterfassungSDK.DependencyInjection.Base
{
    public static class ROLLE
    {
        public const string ENDPOINT = "Rolle";
    }
}
