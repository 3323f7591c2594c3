/*
 * Adds a per-employee Rolle lookup to the base service; it returns an empty list, never null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DependencyInjection.Modules.User
{
	public class RolleService:AuthenticatedCrudServiceBase<Rolle,int>
    {
		public RolleService(AuthenticatedRestClient client) : base(client)
		{
		}


		public async Task<List<Rolle>> GetAllByMitarbeiter(int? ID)
		{
			// A null id skips the request entirely, and a failed request below also yields an
			// empty list.
			if(ID == null)
            {
				return new List<Rolle>();
            }

			var webRequest = new RestRequest($"{ROLLE.ENDPOINT}/ByMitarbeiter/{ID}");
			var webResponse = await this.RestClient.ExecuteAsync<List<Rolle>>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : new List<Rolle>();
		}
	}
}
