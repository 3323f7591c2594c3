/*
 * Sends a card-availability object to the terminal endpoint of the API and returns the object the
 * server sends back, in a blocking and an awaitable form. Both build the same POST, with the card
 * number as a query parameter and the object as the JSON body. Both turn an unsuccessful response
 * into an AccessViolationException.
 */
using RestSharp;
using RestSharp.Authenticators;
using System.Net;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Terminal
{
    public class AusweisVerfuegbarService : AuthenticatedServiceBase
    {
        public AusweisVerfuegbarService(AuthenticatedRestClient client) : base(client)
        {

        }

        public AusweiseVerfuegbar PostAusweiseVerfuegbar(AusweiseVerfuegbar ausweiseVerfuegbar, string ausweis)
        {
            //api/ausweiseVerfuegbar/terminal?ausweis={ausweis}

            var req = new RestRequest("AusweiseVerfuegbar/terminal", Method.Post);

            req.AddQueryParameter("ausweis", ausweis);
            req.AddJsonBody(ausweiseVerfuegbar);

            var res = RestClient.Execute<AusweiseVerfuegbar>(req);

            // The blocking version does not look at the status code, so every failure carries only
            // RestSharp's ErrorMessage, unlike the awaitable version below.
            if (!res.IsSuccessful)
            {
                throw new System.AccessViolationException(res.ErrorMessage);
            }

            return res.Data;
        }

        public async Task<AusweiseVerfuegbar> PostAusweiseVerfuegbarAsync(AusweiseVerfuegbar ausweiseVerfuegbar, string ausweis)
        {
            //api/ausweiseVerfuegbar/terminal?ausweis={ausweis}

            var req = new RestRequest("AusweiseVerfuegbar/terminal", Method.Post);

            req.AddQueryParameter("ausweis", ausweis);
            req.AddJsonBody(ausweiseVerfuegbar);

            var res = await RestClient.ExecuteAsync<AusweiseVerfuegbar>(req);

            if (!res.IsSuccessful)
            {
                if (res.StatusCode == HttpStatusCode.BadRequest)
                {
                    // A 400 response is reported with its body text as the message, with every
                    // double quote removed. A body that is the JSON string "Ungueltig", quotes
                    // included, becomes the message Ungueltig. Other failures fall through to the
                    // transport error message.
                    throw new System.AccessViolationException(res.Content.Replace("\"",""));
                }
                throw new System.AccessViolationException(res.ErrorMessage);
            }

            return res.Data;
        }
    }
}
