using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Models;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Fehlzeits
{
	/// <summary>
	/// Absence records, with CRUD from the base class plus monthly views, calendar ranges and bulk
	/// creation.
	/// </summary>
	public class FehlzeitService : AuthenticatedCrudServiceBase<Fehlzeit, int>
	{
		public FehlzeitService(AuthenticatedRestClient client) : base(client)
		{
		}

		/// <summary>
		/// Holt alle Mitarbeiter aus dem Backend mit Fehlzeiten für den angegebenen Monat
		/// </summary>
		/// <returns>Tabelle</returns>
		public async Task<List<MitarbeiterFehlzeitenDTO>> GetMonatsergebnisViewVerwaltung(DateTime date)
		{
			// Only the date string format decides which month the server reads; the same format is
			// used by the timeline view below.
			var request = new RestRequest($"Fehlzeit/view/verwaltung/{date.ToZeiterfassungString(false)}", Method.Get);

			var response = await RestClient.ExecuteAsync<List<MitarbeiterFehlzeitenDTO>>(request);

			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}


		/// <summary>
		/// Holt alle Mitarbeiter aus dem Backend mit Fehlzeiten für den angegebenen Monat
		/// </summary>
		/// <returns>Tabelle mit Fehlzeiten</returns>
		public async Task<List<TimeLineRowDTO<T, FehlzeitenSchluessel>>> GetMonatsergebnisViewVerwaltungSpanV2<T>(DateTime date) where T : TimeLineItemDTO<FehlzeitenSchluessel>
		{
			var request = new RestRequest($"Fehlzeit/view/verwaltung/timeline/{date.ToZeiterfassungString(false)}", Method.Get);

			var response = await RestClient.ExecuteAsync<List<TimeLineRowDTO<T, FehlzeitenSchluessel>>>(request);

			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}
		/// <summary>
		/// Holt die Urlaubstage aus dem Backend für den angegebenen Zeitraum
		/// </summary>
		/// <returns>Urlaubstage</returns>
		public async Task<UrlaubDTO> GetCalendarUrlaubAsync(DateTime start, DateTime ende)
		{
			// Passing true to the formatter differs from the monthly views, so start and end are
			// sent in a different string form.
			var request = new RestRequest($"Fehlzeit/v2/view/calendar/{start.ToZeiterfassungString(true)}/{ende.ToZeiterfassungString(true)}", Method.Get);

			var response = await RestClient.ExecuteAsync<UrlaubDTO>(request);

			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}
		//Adds a lot of Fehlzeits depending on the parameters Anfang & Ende
		public async Task<List<Fehlzeit>> CreateMany(List<FehlzeitDate> obj)
		{
			var request = new RestRequest($"Fehlzeit/many", Method.Post);
			// AddBody is used here rather than AddJsonBody, so the body format follows RestSharp's
			// choice for the object type.
			request.AddBody(obj);

			var response = await RestClient.ExecuteAsync<List<Fehlzeit>>(request);
			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}
		/// <summary>
		/// Gibt die IDs der von einem Mitarbeiter bearbeiteten Arbeitstage
		/// </summary>
		/// <param name="MitarbeiterID"></param>
		/// <returns>List[int]</returns>
		public async Task<List<int>> GetUserWorkDays(int MitarbeiterID)
		{
			// The route prefix comes from the type name, so renaming the Fehlzeit class changes
			// the URL.
			var request = new RestRequest($"{typeof(Fehlzeit).Name}/workdays/{MitarbeiterID}", Method.Get);

			var response = await RestClient.ExecuteAsync<List<int>>(request);

			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}
		/// <summary>
		/// Holt die Fehlzeiten des angemeldeten Mitarbeiters im angegebenen Zeitraum
		/// </summary>
		/// <returns>Fehlzeiten</returns>
		public async Task<List<Fehlzeit>> GetFehlzeiten(DateTime from, DateTime to)
		{
			var request = new RestRequest($"{EndpointRoute}/{from.ToZeiterfassungString(true)}/{to.ToZeiterfassungString(true)}", Method.Get);

			var response = await RestClient.ExecuteAsync<List<Fehlzeit>>(request);

			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}
	}
}
