using System;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.Extentions;
using RestSharp;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Monatsabschluesse
{
    /// <summary>
    /// Monatsabschluss Service for Monatsabschluss functions
    /// </summary>
    public class MonatsabschlussService : AuthenticatedCrudServiceBase<Monatsabschluss, int>
    {
        public MonatsabschlussService(AuthenticatedRestClient client) : base(client)
        { }

        /// <summary>
        /// Check if a Month is closed. 
        /// </summary>
        /// <param name="date">Rewuest a closing from month and year from this date.</param>
        /// <returns>True if closed</returns>
        public bool? IsMonatAbgeschlossen(DateTime date)
        {
            var request = new RestRequest("Monatsabschluss/abgeschlossen/" + date.ToZeiterfassungString(), Method.Get);
            var result = RestClient.Execute<bool>(request);

            return result.IsSuccessful ? result.Data : null;
        }
        /// <summary>
        /// Check if a Month is closed. 
        /// </summary>
        /// <param name="date">Rewuest a closing from month and year from this date.</param>
        /// <returns>True if closed</returns>
        public async Task<bool?> IsMonatAbgeschlossenAsync(DateTime date)
        {
            var request = new RestRequest("Monatsabschluss/abgeschlossen/" + date.ToZeiterfassungString(), Method.Get);
            RestResponse<bool> response = await RestClient.ExecuteAsync<bool>(request);

            return response.IsSuccessful ? response.Data : null;
        }
        /// <summary>
        /// Get Date of the last Monatsabschluss
        /// </summary>
        /// <returns>Date</returns>
        public DateTime? GetMonatsabschlussDatum()
        {
            var request = new RestRequest("Monatsabschluss/GetAbschlussdatum", Method.Get);
            var result = RestClient.Execute<DateTime>(request);

            return result.IsSuccessful ? result.Data : null;
        }
        /// <summary>
        /// Get Date of the last Monatsabschluss
        /// </summary>
        /// <returns>Date</returns>
        public async Task<DateTime?> GetMonatsabschlussDatumAsync()
        {
            var request = new RestRequest("Monatsabschluss/GetAbschlussdatum", Method.Get);
            RestResponse<DateTime> response = await RestClient.ExecuteAsync<DateTime>(request);
            return response.IsSuccessful ? response.Data : null;
        }
        /// <summary>
        /// Setz den Monatsabschluss Datum.
        /// </summary>
        /// <param name="date">Monatsabschluss Datum</param>
        /// <returns>Monatsabschluss Datum</returns>
        public DateTime? SetMonatsabschlussDatum(DateTime date)
        {
            // The date goes into the URL path through ToZeiterfassungString. The server's reply
            // holds the date it stored.
            var request = new RestRequest("Monatsabschluss/SetAbschlussdatum/" + date.ToZeiterfassungString(), Method.Post);
            var result = RestClient.Execute<DateTime>(request);

            return result.IsSuccessful ? result.Data : null;
        }
        /// <summary>
        /// Setz den Monatsabschluss Datum.
        /// </summary>
        /// <param name="date">Monatsabschluss Datum</param>
        /// <returns>Monatsabschluss Datum</returns>
        public async Task<DateTime?> SetMonatsabschlussDatumAsync(DateTime date)
        {
            var request = new RestRequest("Monatsabschluss/SetAbschlussdatum/" + date.ToZeiterfassungString(), Method.Post);
            RestResponse<DateTime> response = await RestClient.ExecuteAsync<DateTime>(request);

            return response.IsSuccessful ? response.Data : null;
        }
    }
}
