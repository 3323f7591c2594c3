/*
 * Lists the Ausweis entries of one Mitarbeiter and checks a single card number against the
 * backend, on top of the generic base service for Ausweis keyed by int. Both calls go through the
 * shared client and turn a failed request into null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DependencyInjection.Modules.User
{
	public class AusweisService : AuthenticatedCrudServiceBase<Ausweis, int>
	{
		private readonly BaseUriConfiguration _baseUriConfiguration;
		public AusweisService(AuthenticatedRestClient client, BaseUriConfiguration uriConfiguration) : base(client)
		{
			_baseUriConfiguration = uriConfiguration;
		}
		/// <summary>
		/// Gibt alle Ausweise eines Mitarbeiters wieder.
		/// </summary>
		/// <param name="MitarbeiterID"></param>
		/// <returns>Liste mit Ausweisen</returns>
		public async Task<List<Ausweis>> GetAllByMitarbeiter(int? MitarbeiterID)
		{
			// A missing ID returns null without sending any request, which is the same value a
			// failed call gives, so callers cannot tell the two apart.
			if (!MitarbeiterID.HasValue)
				return null;

			var request = new RestRequest($"Ausweis/ByMitarbeiter/{MitarbeiterID}", Method.Get);
			var response = await RestClient.ExecuteAsync<List<Ausweis>>(request);
			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}
		/// <summary>
		/// Überprüft eine Ausweisummer ist vorhanden und aktiv
		/// </summary>
		/// <param name="ausweisnummer"></param>
		/// <returns>Check-Objekt</returns>
		public async Task<AusweisCheckDTO> GetAusweisCheckAsync(string ausweisnummer)
		{
			// The number is sent as a query parameter, which RestSharp URL-encodes, so characters
			// such as slashes cannot change the route path.
			var request = new RestRequest($"{typeof(Ausweis).Name}/check", Method.Get)
				.AddQueryParameter("ausweisnummer", ausweisnummer);
			var response = await RestClient.ExecuteAsync<AusweisCheckDTO>(request);
			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}
	}
}
