/*
 * Downloads a month's result export from the server as raw bytes for the chosen export system,
 * using the authenticated client from the shared base class.
 */
using RestSharp;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.Extentions;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Monatsabschluesse
{
    public class DatevService : AuthenticatedServiceBase
    {
        public DatevService(AuthenticatedRestClient client) : base(client)
        {
        }

        public async Task<byte[]> ExportMonatsergebnis(System.DateTime monat, Enums.ExportSystem system)
        {
            string date = monat.ToZeiterfassungString();
            // The enum's numeric value and the formatted date become path segments of the export
            // URL.
            var request = new RestRequest($"Datev/v2/export/monatsergebnis/{(int)system}/{date}", Method.Get);

            return await RestClient.DownloadDataAsync(request);
        }
    }
}
