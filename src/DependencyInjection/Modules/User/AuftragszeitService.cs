/*
 * Fetches one PzeAzeDataDTO from the backend through the shared client, turning a failed request
 * into null instead of an exception.
 */
using System.Threading.Tasks;
using RestSharp;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DTOs;

namespace ZeiterfassungSDK.DependencyInjection.Modules.User
{
	public class AuftragszeitService : AuthenticatedServiceBase
	{
		public AuftragszeitService(AuthenticatedRestClient client) : base(client)
		{

		}
		public async Task<PzeAzeDataDTO> GetZeiten()
		{
			var request = new RestRequest("Auftragszeit/zeiten", Method.Get);
			var response = await RestClient.ExecuteAsync<PzeAzeDataDTO>(request);
			// Callers get null for any failure, so they cannot tell a network error from a
			// rejected status.
			if (response.IsSuccessful)
				return response.Data;
			else
				return null;
		}
	}
}
