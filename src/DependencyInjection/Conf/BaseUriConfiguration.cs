using ZeiterfassungSDK.Enums;

namespace ZeiterfassungSDK.DependencyInjection.Conf
{
    /// <summary>
    /// Server settings of the DI stack. BaseUri is the server's base URL, for example
    /// "http://127.0.0.1:5000/".
    /// </summary>
    public class BaseUriConfiguration
    {
        public string BaseUri { get; set; }

        public string ApiUri => BaseUri + "api/";

        public string AuthUri => BaseUri + "auth/";

        public DeviceType Device { get; set; } = DeviceType.Web;
    }
}
