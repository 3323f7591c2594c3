/*
 * Serves FehlzeitenSchluessel entities through the generic base and adds a call that lists only
 * the entries the backend returns as requestable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DependencyInjection.Modules.User
{
	public class FehlzeitenSchluesselService : AuthenticatedCrudServiceBase<FehlzeitenSchluessel, int>
	{
		public FehlzeitenSchluesselService(AuthenticatedRestClient client) : base(client)
		{

		}

		/// <summary>
		/// The literal equals the type name that GetBeantragbar builds its route from, so renaming
		/// the class would split the two route prefixes.
		/// </summary>
		protected override string GetEndpointName()
		{
			return "FehlzeitenSchluessel";
		}
		/// <summary>
		/// Gibt alle Fehlzeitenschlüssel wieder, die für die Beantragung freigegeben sind
		/// </summary>
		/// <returns>Liste mit Fehlzeitenschlüsseln</returns>
		public async Task<List<FehlzeitenSchluessel>> GetBeantragbar()
		{
			var request = new RestRequest($"{typeof(FehlzeitenSchluessel).Name}/beantragbar", Method.Get);
			var response = await RestClient.ExecuteAsync<List<FehlzeitenSchluessel>>(request);
			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}
	}
}
