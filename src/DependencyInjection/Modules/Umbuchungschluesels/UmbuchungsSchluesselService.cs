/*
 * Binds the CRUD operations of the shared authenticated base class to the UmbuchungSchluessel
 * entity with an int key; it adds no members of its own.
 */
using RestSharp;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DependencyInjection.Modules.Umbuchungschluesels
{
    public class UmbuchungsSchluesselService : AuthenticatedCrudServiceBase<UmbuchungSchluessel, int>
    {


        public UmbuchungsSchluesselService(AuthenticatedRestClient client) : base(client)
        {
        }
    }
}
