/*
 * Sends lists of imported bookings and pauses to the backend as JSON POST bodies through the base
 * class's shared client, reporting only whether each call succeeded.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.Models;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Import
{
	public class ImportService : AuthenticatedServiceBase
	{
		public ImportService(AuthenticatedRestClient client) : base(client)
		{
		}
		/// <summary>
		/// Import Personal zeiten
		/// </summary>
		/// <param name="importBookings"></param>
		/// <returns>Sucess or Failed</returns>
		public async Task<bool> ImportPersonalzeit(List<ImportBookings> importBookings)
		{
			var request = new RestRequest("import", Method.Post);
			request.AddJsonBody(importBookings);

			// The untyped ExecuteAsync reads no response body, so a rejected import only yields
			// false, with no detail on which entries failed.
			var response = await RestClient.ExecuteAsync(request);

			return response.IsSuccessful;
		}
		/// <summary>
		/// Import Pause
		/// </summary>
		/// <param name="importdata"></param>
		/// <returns>Sucess or Failed</returns>
		public async Task<bool> ImportPause(List<ImportPausen> importdata)
		{
			// Same flow as the booking import; only the route differs.
			var request = new RestRequest("import/pausen", Method.Post);
			request.AddJsonBody(importdata);

			var response = await RestClient.ExecuteAsync(request);
			

			return response.IsSuccessful;
		}
	}
}
