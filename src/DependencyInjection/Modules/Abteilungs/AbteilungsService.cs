using System;
using System.Threading.Tasks;
using RestSharp;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Abteilungs
{
    /// <summary>
    /// Service handling all Communication with the Zeiterfassung Server <see cref="Abteilung"/> realted Endpoints
    /// </summary>
    public class AbteilungsService : AuthenticatedCrudServiceBase<Abteilung, int>
    {
        public AbteilungsService(AuthenticatedRestClient client) : base(client)
        {
        }

        /// <summary>
        /// Erstellt <see cref="Abteilung"/> Anhand der Übergebenden <see cref="AbteilungRequest"/>
        /// </summary>
        /// <param name="objectToCreate">Übergebends <see cref="AbteilungRequest"/> Objekt</param>
        public Abteilung CreateWithProxy(AbteilungRequest objectToCreate)
        {
            // Posts to the "/request" sub-route of this service's base route, so the body is the
            // request object rather than a full Abteilung.
            RestRequest request = new RestRequest(EndpointRoute + "/request", Method.Post);
            request.AddJsonBody(objectToCreate);
            var response = RestClient.Execute<Abteilung>(request);
            // On success the created department as returned by the server is handed back; on any
            // error status the result is null.
            return response.IsSuccessful ? response.Data : null;
        }

        /// <summary>
        /// Erstellt <see cref="Abteilung"/> Anhand der Übergebenden <see cref="AbteilungRequest"/>
        /// </summary>
        /// <param name="objectToCreate">Übergebends <see cref="AbteilungRequest"/> Objekt</param>
        public async Task<Abteilung> CreateWithProxyAsync(AbteilungRequest objectToCreate)
        {
            RestRequest request = new RestRequest(EndpointRoute + "/request", Method.Post);
            request.AddJsonBody(objectToCreate);
            var response = await RestClient.ExecuteAsync<Abteilung>(request);
            return response.IsSuccessful ? response.Data : null;
        }

        /// <summary>
        /// Modifiziert <see cref="Abteilung"/> Anhand der Übergebenden <see cref="AbteilungRequest"/> und <paramref name="id"/>
        /// </summary>
        /// <param name="objectToCreate">Übergebends <see cref="AbteilungRequest"/> Objekt</param>
        /// <param name="id"><paramref name="id"/> des zu Ändernden <see cref="Abteilung"/> Items</param>
        public Abteilung ModifyWithProxy(AbteilungRequest objectToCreate, int id)
        {
            // The id travels in the path and the changes in the body; both are needed for the
            // server to match the record.
            RestRequest request = new RestRequest($"{EndpointRoute}/request/{id}", Method.Put);
            request.AddJsonBody(objectToCreate);
            var response = RestClient.Execute<Abteilung>(request);
            // Null means the update was rejected or failed; the caller's request object is not
            // changed either way.
            return response.IsSuccessful ? response.Data : null;
        }

        /// <summary>
        /// Modifiziert <see cref="Abteilung"/> Anhand der Übergebenden <see cref="AbteilungRequest"/> und <paramref name="id"/>
        /// </summary>
        /// <param name="objectToCreate">Übergebends <see cref="AbteilungRequest"/> Objekt</param>
        /// <param name="id"><paramref name="id"/> des zu Ändernden <see cref="Abteilung"/> Items</param>
        public async Task<Abteilung> ModifyWithProxyAsync(AbteilungRequest objectToCreate, int id)
        {
            RestRequest request = new RestRequest($"{EndpointRoute}/request/{id}", Method.Put);
            request.AddJsonBody(objectToCreate);
            var response = await RestClient.ExecuteAsync<Abteilung>(request);
            return response.IsSuccessful ? response.Data : null;
        }

        /// <summary>
        /// Despite having no Async suffix this method is asynchronous, and it is the variant that
        /// accepts a missing person id.
        /// </summary>
        public async Task<Abteilung> GetByMitarbeiter(int? MitarbeiterID)
        {
            // A null person id skips the server call and yields a new, empty Abteilung instead of
            // null, so null from this method always means a failed request.
            if (MitarbeiterID == null) return new Abteilung();
            RestRequest request = new RestRequest($"{EndpointRoute}/ByMitarbeiter/{MitarbeiterID}", Method.Get);
            var response = await RestClient.ExecuteAsync<Abteilung>(request);
            return response.IsSuccessful ? response.Data : null;
        }
        /// <summary>
        /// Takes a non-nullable id, so every call reaches the server; an error status gives null.
        /// </summary>
        public async Task<Abteilung> GetByMitarbeiterAsync(int MitarbeiterID)
        {
            RestRequest request = new RestRequest($"{EndpointRoute}/ByMitarbeiter/{MitarbeiterID}", Method.Get);
            var response = await RestClient.ExecuteAsync<Abteilung>(request);
            return response.IsSuccessful ? response.Data : null;
        }
    }
}
