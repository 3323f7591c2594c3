/*
 * Reads Bundesland entities through the generic base and adds a lookup by Land value.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.Entitys.Localization;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Localization
{
	public class BundeslandService : AuthenticatedCrudServiceBase<Bundesland, int>
	{
		public BundeslandService(AuthenticatedRestClient client) : base(client)
		{
		}
		public async Task<List<Bundesland>> GetByLand(Enums.Localization.Land land)
		{
			// The route uses the enum member's name, not its number. A value with no named member
			// makes GetName return null, so the route ends in the bare prefix.
			var request = new RestRequest("Bundesland/byLand/" + System.Enum.GetName(typeof(Enums.Localization.Land), land), Method.Get);

			var response = await RestClient.ExecuteAsync<List<Bundesland>>(request);

			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;

		}

	}
}
