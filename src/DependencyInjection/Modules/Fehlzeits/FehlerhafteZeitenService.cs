using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DTOs;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Fehlzeits
{
	/// <summary>
	/// Read-only access to employees whose time records the server flags as faulty.
	/// </summary>
	public class FehlerhafteZeitenService : AuthenticatedServiceBase
	{
		public FehlerhafteZeitenService(AuthenticatedRestClient client) : base(client)
		{
		}
		/// <summary>
		/// Holt alle Mitarbeiter aus dem Backend mit fehlerhaften Zeiten
		/// </summary>
		/// <returns>Fehlerhafte Zeiten</returns>
		public async Task<List<FehlerhafteZeitenDTO>> Get()
		{
			var request = new RestRequest("FehlerhafteZeiten", Method.Get);

			var response = await RestClient.ExecuteAsync<List<FehlerhafteZeitenDTO>>(request);

			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}
		/// <summary>
		/// Holt alle Mitarbeiter aus dem Backend mit fehlerhaften Zeiten für den angegebenen Monat
		/// </summary>
		/// <returns>Fehlerhafte Zeiten</returns>
		public async Task<List<FehlerhafteZeitenDTO>> Get(int year, int month)
		{
			var request = new RestRequest($"FehlerhafteZeiten/{year}/{month}", Method.Get);

			var response = await RestClient.ExecuteAsync<List<FehlerhafteZeitenDTO>>(request);

			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}
	}
}
