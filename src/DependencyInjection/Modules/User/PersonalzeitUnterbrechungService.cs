/*
 * Reads and creates PersonalzeitUnterbrechung records over REST: one call fetches the records for
 * a day, and the other asks the server to create one on its own. Both return null on any
 * unsuccessful response.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Extentions;

namespace ZeiterfassungSDK.DependencyInjection.Modules.User
{
	public class PersonalzeitUnterbrechungService : AuthenticatedCrudServiceBase<PersonalzeitUnterbrechung,int>
    {
		public PersonalzeitUnterbrechungService(AuthenticatedRestClient client) : base(client)
		{
		}
		protected override string GetEndpointName() => "PersonalzeitUnterbrechung";

		public async Task<List<PersonalzeitUnterbrechung>> GetUnterbrechungByDate(DateTime dateTime)
        {
			var webRequest = new RestRequest("PersonalzeitUnterbrechung/ByDay/" + dateTime.ToZeiterfassungString(true));
			var webResult = await this.RestClient.ExecuteAsync<List<PersonalzeitUnterbrechung>>(webRequest);

			return webResult.IsSuccessful ? webResult.Data : null;
		}

		public async Task<PersonalzeitUnterbrechung> AutoPause()
        {
			// The POST has no body, so the server decides what record to create; on success the
			// created record is returned.
			var webRequest = new RestRequest("PersonalzeitUnterbrechung/auto",Method.Post);
			
			var webResult = await this.RestClient.ExecuteAsync<PersonalzeitUnterbrechung>(webRequest);
			return webResult.IsSuccessful ? webResult.Data : null;

		}
	}
}
