/*
 * Fetches a StartV2DTO for a date and a UserInfoDTO through two independent GET requests on the
 * Start route. Each returns null on any unsuccessful response, and neither call depends on the
 * other.
 */
using System.Threading.Tasks;
using System;
using ZeiterfassungSDK.DependencyInjection.Base; 
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.DTOs.Blazor;
using ZeiterfassungSDK.Extentions;
using RestSharp;

namespace ZeiterfassungSDK.DependencyInjection.Modules.User
{
	/// <summary>
	/// Service welcher basis Informationen zum Benutzer liefert
	/// </summary>
	public class StartService : AuthenticatedServiceBase
	{
		public StartService(AuthenticatedRestClient client) : base(client)
		{

		}

		public async Task<StartV2DTO> GetDtoV2(DateTime date)
		{
			// The date is appended with ToZeiterfassungString(true), the same formatting call the
			// interruption service uses for its day route.
			var webRequest = new RestRequest("Start/V2/" + date.ToZeiterfassungString(true));
			var webResponse = await this.RestClient.ExecuteAsync<StartV2DTO>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}


		public async Task<UserInfoDTO> GetUserInfo()
		{
			var webRequest = new RestRequest("Start/userinfo");
			var webResponse = await this.RestClient.ExecuteAsync<UserInfoDTO>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}

	}
}
