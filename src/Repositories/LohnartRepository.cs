using Newtonsoft.Json;
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Handler;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// Repository class for accessing and managing Lohnart entities.
    /// </summary>
    public class LohnartRepository : RepositoryBase<LohnartRepository, int, Lohnart>
    {
        /// <summary>
        /// Asynchronously retrieves all Lohnart entities by the specified export system.
        /// </summary>
        /// <param name="system">The export system.</param>
        /// <returns>A task representing the asynchronous operation. The task result contains a list of Lohnart entities.</returns>
        /// <exception cref="JsonSerializationException">Thrown when the response content cannot be deserialized into a list of Lohnart entities.</exception>
        public async Task<List<Lohnart>> GetAllBySystem(ExportSystem system)
        {
            // The enum is cast to int in the path, so the numeric values of ExportSystem must
            // match the server's numbering.
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + typeof(Lohnart).Name + $"/BySystem/{(int)system}", Method.Get));

            RequestHandler.SendRequest(rObj);

            while (!rObj.Processed)
                await Task.Delay(loopDelay);

            // When no response was recorded this returns null, not an empty list; a body that
            // cannot be parsed as a list makes the deserializer throw.
            if (rObj.RestResponse != null)
                return JsonConvert.DeserializeObject<List<Lohnart>>(rObj.RestResponse.Content);
            else
                return null;
        }
    }

}
