using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.DTOs.PasswordReset;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.RequestObjects;
using ZeiterfassungSDK.Extentions;

namespace ZeiterfassungSDK.DependencyInjection.Modules.User
{
	public class MitarbeiterService : AuthenticatedCrudServiceBase<Mitarbeiter, int>
	{
		private readonly BaseUriConfiguration _baseUriConfiguration;
		public MitarbeiterService(AuthenticatedRestClient client, BaseUriConfiguration uriConfiguration) : base(client)
		{
			_baseUriConfiguration = uriConfiguration;
		}
		/// <summary>
		/// Requested die Passwort Vergessen Mail
		/// </summary>
		/// <param name="email"></param>
		/// <returns>Success or Failed</returns>
		public async Task<bool> RequestPasswordReset(string email, string redirectURI)
		{
			// A fresh plain client is built on every call so the request goes out without login
			// credentials, since the user cannot sign in yet.
			var options = new RestClientOptions(_baseUriConfiguration.ApiUri);
			using var restClient = new RestClient(options);

			var request = new RestRequest($"{typeof(Mitarbeiter).Name}/ResetPassword", Method.Post);

			// The server receives the redirect address as a query parameter, while the e-mail goes
			// in the JSON body.
			request.AddQueryParameter("redirecturi", redirectURI);

			request.AddJsonBody(new PasswordResetRequest { Email = email });
			var response = await restClient.ExecuteAsync(request);
			return response.IsSuccessful;
		}
		/// <summary>
		/// Gibt einen Link zurück, der immer eingelöst werden kann
		/// </summary>
		/// <param name="mitarbeiterID"></param>
		/// <returns></returns>
		public async Task<string> RequestPasswordResetLink(int mitarbeiterID)
		{
			var request = new RestRequest($"{typeof(Mitarbeiter).Name}/ResetLink/{mitarbeiterID}", Method.Get);
			
			var response = await RestClient.ExecuteAsync<string>(request);
			if (!response.IsSuccessful)
				return null;
			return response.Data;
		}
		/// <summary>
		/// Baut einen RestClient und einen RestRequest, fügt an den RestRequest ein Json Objekt mit den Passwort Vergessen Daten und führt es an den Client aus. Gibt anschließend zurück, ob der Statuscode erfolgreich war.
		/// </summary>
		/// <param name="requestobj"></param>
		/// <returns>Success or Failed</returns>
		public async Task<bool> RequestPasswordReset(PasswortChangeRequest requestobj)
		{
			var options = new RestClientOptions(_baseUriConfiguration.ApiUri);
			using var restClient = new RestClient(options);

			var request = new RestRequest($"{typeof(Mitarbeiter).Name}/TokenChangePassword", Method.Post);
			request.AddJsonBody(requestobj);
			var response = await restClient.ExecuteAsync(request);
			// Checks only the status code, so a transport error with no status also yields false.
			return response.IsSuccessStatusCode;
		}
		/// <summary>
		/// Erstellt eine neue Password-Change-Request für einen Mitarbeiter.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="password"></param>
		/// <returns>Success or Failed</returns>
		public async Task<bool> RequestTokenPasswortChange(string token, string password)
		{
			var options = new RestClientOptions(_baseUriConfiguration.ApiUri);
			using var restClient = new RestClient(options);

			var request = new RestRequest($"{typeof(Mitarbeiter).Name}/TokenChangePassword", Method.Post);
			request.AddJsonBody(new PasswortChangeRequest { Password = password, Token = token });
			var response = await restClient.ExecuteAsync(request);


			return response.IsSuccessStatusCode;
		}
		/// <summary>
		/// Fügt an einen RestRequest ein Json Objekt mit den Passwort Daten und führt es aus. Gibt anschließend den Status der Passwortänderung wieder.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>Status der Passwortänderung</returns>
		public async Task<PasswordChangeStatus> ChangePasswordAuthenticated(PasswordChangeRequest obj)
		{
			var request = new RestRequest($"{typeof(Mitarbeiter).Name}/ChangePassword", Method.Post);

			request.AddJsonBody(obj);
			var response = await RestClient.ExecuteAsync<PasswordChangeStatus>(request);

			// Any non-success status maps to FEHLER; on success the parsed value is returned
			// without further checks.
			if (!response.IsSuccessStatusCode)
				return PasswordChangeStatus.FEHLER;
			else
				return response.Data;
		}
		/// <summary>
		/// Fügt an einen RestRequest ein Json Objekt mit den Passwort Daten und führt es aus.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>Success or Failed</returns>
		public async Task<bool> ChangePasswordV2(PasswordChangeRequest obj)
		{
			var request = new RestRequest($"{typeof(Mitarbeiter).Name}/ResetPasswordV2", Method.Post);

			request.AddJsonBody(obj);
			// The parsed status is ignored; only whether the call succeeded is reported.
			var response = await RestClient.ExecuteAsync<PasswordChangeStatus>(request);

			return response.IsSuccessful;
		}
		/// <summary>
		/// Lädt die Stammdaten aller Mitarbeiter
		/// </summary>
		/// <returns>Liste mit Stammdaten</returns>
		public async Task<List<MitarbeiterStammdatenDTO>> GetAllStammdatenDto(bool showHidden = false)
		{
			var request = new RestRequest($"{typeof(Mitarbeiter).Name}/sdmDto", Method.Get);
			if (showHidden)
				request.AddQueryParameter("showhidden", true, true);
			var response = await RestClient.ExecuteAsync<List<MitarbeiterStammdatenDTO>>(request);

			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;

		}

		/// <summary>
		/// Sends a request object rather than the entity itself; a missing ID returns null without
		/// calling the server.
		/// </summary>
		public async Task<Mitarbeiter> Modify(int? MitarbeiterID, MitarbeiterRequest req)
		{
			if (!MitarbeiterID.HasValue)
				return null;


			var request = new RestRequest($"{typeof(Mitarbeiter).Name}/request/{MitarbeiterID}", Method.Put);

			request.AddJsonBody(req);


			var response = await RestClient.ExecuteAsync<Mitarbeiter>(request);

			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}
		/// <summary>
		/// Creates through the request route rather than the inherited create method, and returns
		/// the entity the server built.
		/// </summary>
		public async Task<Mitarbeiter> Create(MitarbeiterRequest req)
		{


			var request = new RestRequest($"{typeof(Mitarbeiter).Name}/request", Method.Post);

			request.AddJsonBody(req);


			var response = await RestClient.ExecuteAsync<Mitarbeiter>(request);

			if (!response.IsSuccessful)
				return null;
			else
				return response.Data;
		}
		/// <summary>
		/// Ends all sessions the server links to the current login, and reports only success or
		/// failure.
		/// </summary>
		public async Task<bool> LogoutAllSessions()
		{
			var request = new RestRequest($"{typeof(Mitarbeiter).Name}/logoutall", Method.Post);

			var response = await RestClient.ExecuteAsync(request);

			return (response.IsSuccessful);
		}
		public async Task<List<Mitarbeiter>> GetAllByMonthAsync(System.DateTime month)
		{
			var request = new RestRequest($"{typeof(Mitarbeiter).Name}/byMonth/{month.ToZeiterfassungString()}", Method.Get);

			var response = await RestClient.ExecuteAsync<List<Mitarbeiter>>(request);

			if (!response.IsSuccessful)
				return null;
			return response.Data;
		}

		/// <summary>
		/// Blocking counterpart of GetAllByMonthAsync on the same route; it holds the calling
		/// thread until the response arrives.
		/// </summary>
		public List<Mitarbeiter> GetAllByMonth(System.DateTime month)
		{
			var request = new RestRequest($"{typeof(Mitarbeiter).Name}/byMonth/{month.ToZeiterfassungString()}", Method.Get);

			var response = RestClient.Execute<List<Mitarbeiter>>(request);

			if (!response.IsSuccessful)
				return null;
			return response.Data;
		}

	}
}
