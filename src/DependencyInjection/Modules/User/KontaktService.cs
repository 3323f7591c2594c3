/*
 * Posts contact requests to the API without the authenticated client, using its own RestClient
 * built from the configured API URI with Newtonsoft JSON serialization.
 */
using RestSharp;
using RestSharp.Serializers;
using RestSharp.Serializers.NewtonsoftJson;
using System;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.DTOs;

namespace ZeiterfassungSDK.DependencyInjection.Modules.User
{
	public class KontaktService
	{
		RestClient _client;
		public KontaktService(BaseUriConfiguration baseUriConfiguration)
		{
			var options = new RestClientOptions(baseUriConfiguration.ApiUri);

			_client = new RestClient(options, configureSerialization: x => x.UseNewtonsoftJson());
		}
		public async Task<KontaktAnfrageDTO> Post(KontaktAnfrageDTO anfrage)
		{
			var request = new RestRequest($"KontaktAnfrage", Method.Post);

			request.AddBody(anfrage);

			var response = await _client.ExecuteAsync(request);

			// On success it returns the caller's own object, not data from the server; on failure
			// it returns null.
			if (!response.IsSuccessful)
				return null;
			else
				return anfrage;
		}
	}
}
