/*
 * Wraps the monthly-result endpoints: the authenticated employee's account figures, the
 * administration view for all employees or for one, the month calculation trigger and a report
 * download as raw bytes. The JSON calls go through the inherited authenticated client and map a
 * failed response to null, or to false for the calculation trigger, rather than throwing. The
 * month goes into the URL path through ToZeiterfassungString. It is called with false for the
 * all-employee view and the calculation, and with its default argument for the single-employee
 * view and the report.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Extentions;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Verwaltung
{
    public class MonatsergebnisService : AuthenticatedCrudServiceBase<Monatsergebnis, int>
    {
        public MonatsergebnisService(AuthenticatedRestClient client) : base(client)
        {

        }

        /// <summary>
        /// Gibt die konto informationen des authentifizierenden Mitarbeiters zurück.
        /// </summary>
        public async Task<ApiMitarbeiterKonto> GetMitarbeiterKontoInfos()
        {
            var request = new RestRequest("Monatsergebnis/KontoInformationen");

            var result = await RestClient.ExecuteAsync<ApiMitarbeiterKonto>(request);

            return result.IsSuccessful ? result.Data : null;
        }

        public async Task<List<VerwaltungMonatsergebnisDTO>> GetMonatsergebnisViewVerwaltung(DateTime date)
        {
            var req = new RestRequest("Monatsergebnis/view/verwaltung/" + date.ToZeiterfassungString(false));

            var result = await RestClient.ExecuteAsync<List<VerwaltungMonatsergebnisDTO>>(req);

            return result.IsSuccessful ? result.Data : null;
        }

        public async Task<VerwaltungMonatsergebnisDTO> GetMonatsergebnisViewVerwaltung(
            int? MitarbeiterID, DateTime date)
        {
            // A null employee id returns an empty DTO without sending a request, so callers get a
            // non-null object here, while a failed request still returns null.
            if (MitarbeiterID == null)
            {
                return new VerwaltungMonatsergebnisDTO();
            }

            var req = new RestRequest($"Monatsergebnis/view/verwaltung/{MitarbeiterID}/{date.ToZeiterfassungString()}");

            var result = await RestClient.ExecuteAsync<VerwaltungMonatsergebnisDTO>(req);

            return result.IsSuccessful ? result.Data : null;
        }

        /// <summary>
        /// Berechnet die Monatsergebnisse für alle Mitarbeiter für den angegebenen Monat
        /// </summary>
        /// <param name="date">ist ein Datum das in dem Monat liegt für den die Monatsergebnisse Berechnet werden sollen </param>
        public async Task<bool> PostBerechneMonatsergebnis(DateTime date)
        {
            var req = new RestRequest("Monatsergebnis/BerechneMonatsergebnis/" + date.ToZeiterfassungString(false), Method.Post);

            // Only the success flag is returned; the deserialized bool body is not used.
            var res = await RestClient.ExecuteAsync<bool>(req);

            return res.IsSuccessful;
        }

        public async Task<byte[]> GetMonatsergebnisViewVerwaltungPDF(DateTime date)
        {
            var req = new RestRequest("Monatsergebnis/view/report/" + date.ToZeiterfassungString());

            return await RestClient.DownloadDataAsync(req);
        }
    }
}
