/*
 * Wraps the Personalzeit REST routes for an authenticated client. Each method builds a relative
 * RestRequest, runs it through the inherited RestClient and deserializes the JSON reply into an
 * entity, a DTO or a list of them. Any unsuccessful response comes back as null;
 * GetOffenDTOAsyncV2 also returns the success flag next to the data. Most date routes format the
 * date with ToZeiterfassungString; the timeline calls format yyyy-MM-dd themselves, and the month
 * view builds year-month from the numbers. Only Create and Modify add a custom header, which
 * carries a funktion value next to the JSON body.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.DTOs.Personalzeituebersicht;
using System.Threading;
using System.Globalization;
using ZeiterfassungSDK.DependencyInjection.Base;

namespace ZeiterfassungSDK.DependencyInjection.Modules.User
{
	public class PersonalzeitService : AuthenticatedCrudServiceBase<Personalzeit, int>
	{
		public PersonalzeitService(AuthenticatedRestClient client) : base(client)
        {
		}

		/// <summary>
		/// Gives the base class Personalzeit as its endpoint name through this override.
		/// </summary>
		protected override string GetEndpointName() => "Personalzeit";


		public async Task<List<Personalzeit>> ByDate(DateTime date)
		{
			var webRequest = new RestRequest($"Personalzeit/byDate/{date.ToZeiterfassungString()}");
			var webResponse = await this.RestClient.ExecuteAsync<List<Personalzeit>>(webRequest);

			// IsSuccessful is false for both transport errors and non-success status codes, so a
			// 404 and a dropped connection both return null; a successful reply with an empty body
			// can also yield null.
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}

		public async Task<Personalzeit> Create(Personalzeit personalzeit, PersonalzeitVerlaufEintragFunktion funktion)
        {
            var webRequest = new RestRequest("personalzeit",Method.Post);
			webRequest.AddJsonBody(personalzeit);
			// The enum goes out as its integer value in the funktion header, so a member with
			// value 2 is sent as "2". The numeric values of PersonalzeitVerlaufEintragFunktion
			// must therefore match what the server expects.
			webRequest.AddHeader("funktion", ((int)funktion).ToString());
			
			var webResponse = await this.RestClient.ExecuteAsync<Personalzeit>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}

		public async Task<Personalzeit> Modify(Personalzeit personalzeit, PersonalzeitVerlaufEintragFunktion funktion)
        {
			// The id is read from the object itself, so it must be set before calling; an unset
			// int id of 0 produces personalzeit/0.
			var webRequest = new RestRequest($"personalzeit/{personalzeit.PersonalzeitID}", Method.Put);
			webRequest.AddJsonBody(personalzeit);
			webRequest.AddHeader("funktion", ((int)funktion).ToString());

			var webResponse = await this.RestClient.ExecuteAsync<Personalzeit>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
        }

		public async Task<List<MobilePersonalzeitOverviewDTO>> GetKWOverview(int kw, int year)
        {
			var webRequest = new RestRequest($"Personalzeit/view/mobile/Overview/");
			// With the third argument true, RestSharp URL-encodes the value; on this GET request
			// kw and year become query-string parameters after the trailing slash.
			webRequest.AddParameter("kw",kw,true);
			webRequest.AddParameter("year",year, true);

			var webResponse = await this.RestClient.ExecuteAsync<List<MobilePersonalzeitOverviewDTO>>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}
		/// <summary>
		/// Tage goes into the path as a plain integer, so 7 gives Personalzeit/view/minimal/tage/7.
		/// </summary>
		public async Task<List<MinimalPersonalzeitDTO>> GetPersonalzeit(int Tage)
        {
			var webRequest = new RestRequest($"Personalzeit/view/minimal/tage/{Tage}");

			var webResponse = await this.RestClient.ExecuteAsync<List<MinimalPersonalzeitDTO>>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}
		public async Task<List<VerwaltungPersonalzeitDTO>> GetViewModel(string filter, string value)
        {
			// Both strings are inserted into the path as they are, one after the other; a null
			// value leaves an empty segment.
			var webRequest = new RestRequest($"Personalzeit/view/verwaltung/{filter}/{value}");

			var webResponse = await this.RestClient.ExecuteAsync<List<VerwaltungPersonalzeitDTO>>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}

		public async Task<List<Personalzeit>> GetOffen()
        {
			var webRequest = new RestRequest("Personalzeit/UserOffen");

			var webResponse = await this.RestClient.ExecuteAsync<List<Personalzeit>>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}

		public async Task<PersonalzeitOffenDTO> GetOffenDTOAsync()
        {
			var webRequest = new RestRequest("Personalzeit/offen");

			var webResponse = await this.RestClient.ExecuteAsync<PersonalzeitOffenDTO>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}
		/// <summary>
		/// The flag lets a caller tell a failed request, which returns (null, false), from a
		/// successful reply whose body deserialized to null, which returns (null, true).
		/// </summary>
		public async Task<(PersonalzeitOffenDTO dto, bool suc)> GetOffenDTOAsyncV2()
        {
			var webRequest = new RestRequest("Personalzeit/offen");

			var webResponse = await this.RestClient.ExecuteAsync<PersonalzeitOffenDTO>(webRequest);
			if (webResponse.IsSuccessful)
            {
				return (webResponse.Data, webResponse.IsSuccessful);
			}
			return (null,webResponse.IsSuccessful);
		}

		public async Task< List <Personalzeit>> GetExportView()
        {
			var webRequest = new RestRequest("Personalzeit/ExportView");

			var webResponse = await this.RestClient.ExecuteAsync<List<Personalzeit>>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}

		public async Task<List<PZEMobileOverview>> GetPersonalzeitbyDate(DateTime date)
        {
			var webRequest = new RestRequest($"Personalzeit/view/Personalzeit/ByDate/{date.ToZeiterfassungString()}");

			var webResponse = await this.RestClient.ExecuteAsync<List<PZEMobileOverview>>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}
		public async Task<List<VerwaltungAuswertungDTO>> GetPersonalzeitViewModelVerwaltungAuswertungByDate(DateTime date)
        {
			var webRequest = new RestRequest($"Personalzeit/view/verwaltung/auswertung/ByDate/{date.ToZeiterfassungString()}");

			var webResponse = await this.RestClient.ExecuteAsync<List<VerwaltungAuswertungDTO>>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}
		public async Task<List<VerwaltungAuswertungDTO>> GetPersonalzeitViewModelVerwaltungsAuswertungByMitarbeiter(int MitarbeiterID)
        {
			var webRequest = new RestRequest($"Personalzeit/view/verwaltung/auswertung/ByMitarbeiter/{MitarbeiterID}");

			var webResponse = await this.RestClient.ExecuteAsync<List<VerwaltungAuswertungDTO>>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
        }


		/// <summary>
		/// Unlike Modify, the key is passed separately from the body and no funktion header is
		/// sent, so the path key and obj.PersonalzeitID are not forced to match.
		/// </summary>
		public async Task<Personalzeit> ModifyWithoutReset(int key, Personalzeit obj)
		{
			var webRequest = new RestRequest($"Personalzeit/noreset/{key}",Method.Put);
			webRequest.AddJsonBody(obj);

			var webResponse = await this.RestClient.ExecuteAsync<Personalzeit>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}

		public async Task<List<Personalzeit>> GetAllForMitarbeiterByGewertetDatum(int mitarbeiterid, DateTime date)
        {
			// The route is prefixed with PERSONALZEIT.ENDPOINT and takes the employee id and then
			// the date. It differs from GetAllForMitarbeiterByDatum only in the route segment.
			var webRequest = new RestRequest($"{PERSONALZEIT.ENDPOINT}/byGewertetDatum/{mitarbeiterid}/{date.ToZeiterfassungString()}");

			var webResult = await this.RestClient.ExecuteAsync<List<Personalzeit>>(webRequest);
			return webResult.IsSuccessful ? webResult.Data : null;
		}
		
		public async Task<List<Personalzeit>> GetAllForMitarbeiterByDatum(int mitarbeiterid, DateTime date)
        {
			var webRequest = new RestRequest($"{PERSONALZEIT.ENDPOINT}/ByDatum/{mitarbeiterid}/{date.ToZeiterfassungString()}");

			var webResult = await this.RestClient.ExecuteAsync<List<Personalzeit>>(webRequest);
			return webResult.IsSuccessful ? webResult.Data : null;
		}
		/// <summary>
		/// Gibt die Personalzeit zurück 
		/// </summary>
		public async Task<List<PZEMobileOverview>> GetAllByDate(DateTime date)
        {
			// Sends the same request as GetPersonalzeitbyDate and returns the same type.
			var webRequest = new RestRequest($"Personalzeit/view/Personalzeit/ByDate/{date.ToZeiterfassungString()}");

			var webResult = await this.RestClient.ExecuteAsync<List<PZEMobileOverview>>(webRequest);
			return webResult.IsSuccessful ? webResult.Data : null;
		}

		public async Task<List<Personalzeit>> GetAllByMitarbeiterAsync()
        {
			var webRequest = new RestRequest("Personalzeit/ByMitarbeiter");

			var webResult = await this.RestClient.ExecuteAsync<List<Personalzeit>>(webRequest);
			return webResult.IsSuccessful ? webResult.Data : null;
		}


		#region Overviews
		/// <summary>
		/// This is the week overview keyed by calendar week and year, the current year when none is
		/// given. The DateTime overload below returns a single day instead.
		/// </summary>
		public async Task<WeekOverviewDto> GetPersonalzeitOverview(int kw, int? year = null, CancellationToken cancellationToken = default)
		{
			// A null year falls back to the local clock's current year, so kw 5 with no year
			// requests overview/5/ followed by that year.
			var webRequest = new RestRequest($"{PERSONALZEIT.ENDPOINT}/overview/{kw}/{year ?? DateTime.Now.Year}");
			// The token is handed to ExecuteAsync, so cancelling it stops the pending HTTP call.
			var webResult = await this.RestClient.ExecuteAsync<WeekOverviewDto>(webRequest, cancellationToken);
			return webResult.IsSuccessful ? webResult.Data : null;
		}

		public async Task<DayOverviewDTO> GetPersonalzeitOverview(DateTime date, CancellationToken cancellationToken = default)
		{
			var webRequest = new RestRequest($"{PERSONALZEIT.ENDPOINT}/overview/{date.ToZeiterfassungString()}");
			var webResult = await this.RestClient.ExecuteAsync<DayOverviewDTO>(webRequest, cancellationToken);
			return webResult.IsSuccessful ? webResult.Data : null;
		}

		public async Task<DayOverviewDTO> GetPersonalzeitOverviewByMitarbeiter(DateTime date, int? MitarbeiterID, CancellationToken cancellationToken = default)
		{
			// A null MitarbeiterID interpolates as an empty string, which gives
			// overview/mitarbeiter//{date}.
			var webRequest = new RestRequest($"{PERSONALZEIT.ENDPOINT}/overview/mitarbeiter/{MitarbeiterID}/{date.ToZeiterfassungString()}");
			var webResult = await this.RestClient.ExecuteAsync<DayOverviewDTO>(webRequest, cancellationToken);
			return webResult.IsSuccessful ? webResult.Data : null;
		}

		public async Task<List<ZeiterfassungSDK.DTOs.Timeline.TimelineEntry>> GetTimelineEntry(DateTime date, CancellationToken cancellationToken = default)
		{
			// The invariant culture keeps the segment in yyyy-MM-dd whatever the thread culture
			// is, so a 7th of a month renders its day as 07.
			var webRequest = new RestRequest($"{PERSONALZEIT.ENDPOINT}/timeline/{date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}");
			var webResult = await this.RestClient.ExecuteAsync<List<ZeiterfassungSDK.DTOs.Timeline.TimelineEntry>>(webRequest, cancellationToken);
			return webResult.IsSuccessful ? webResult.Data : null;
		}

		public async Task<List<ZeiterfassungSDK.DTOs.Timeline.TimelineEntry>> GetTimelineEntryByMitarbeiter(DateTime date, int? MitarbeiterID, CancellationToken cancellationToken = default)
		{
			// Here the employee id comes before the date, and a null id leaves an empty segment,
			// which gives timeline//{date}.
			var webRequest = new RestRequest($"{PERSONALZEIT.ENDPOINT}/timeline/{MitarbeiterID}/{date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}");
			var webResult = await this.RestClient.ExecuteAsync<List<ZeiterfassungSDK.DTOs.Timeline.TimelineEntry>>(webRequest, cancellationToken);
			return webResult.IsSuccessful ? webResult.Data : null;
		}

		public async Task<List<VerwaltungPersonalzeitDTO>> GetPersonalzeitVerwaltungsOverviewV2(DateTime Date)
		{
			// Only the year and month are used, and neither is padded, so a date in March of year
			// Y gives zeitraum/Y-3 rather than Y-03. The day and time are ignored.
			var webRequest = new RestRequest($"Personalzeit/view/verwaltung/zeitraum/{Date.Year}-{Date.Month}");
			var webResult = await this.RestClient.ExecuteAsync<List<VerwaltungPersonalzeitDTO>>(webRequest);
			return webResult.IsSuccessful ? webResult.Data : null;
		}
		#endregion
	}
}
