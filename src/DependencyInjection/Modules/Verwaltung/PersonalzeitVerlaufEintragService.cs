/*
 * Fetches the personnel time history entries of one month as DTOs through the inherited
 * authenticated client.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Extentions;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Verwaltung
{
    public class PersonalzeitVerlaufEintragService : AuthenticatedServiceBase
    {
        public PersonalzeitVerlaufEintragService(AuthenticatedRestClient client) : base(client)
        {
        }

        public async Task<List<PersonalzeitVerlaufEintragV2DTO>> GetDTOByMonth(DateTime Date)
        {
            // The month is passed as a path segment built by ToZeiterfassungString(false). An
            // unsuccessful response returns null rather than throwing, so callers must check for
            // null before iterating.
            var req = new RestRequest("PersonalzeitVerlaufEintrag/GetDTOByMonth/" + Date.ToZeiterfassungString(false), Method.Get);

            var res = await RestClient.ExecuteAsync<List<PersonalzeitVerlaufEintragV2DTO>>(req);
            return res.IsSuccessful ? res.Data : null;
        }
    }
}
