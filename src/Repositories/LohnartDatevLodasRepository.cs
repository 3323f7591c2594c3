using Newtonsoft.Json;
using RestSharp;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// The LohnartDatevLodasRepository class provides methods for interacting with the Datev Lodas data in the repository.
    /// </summary>
    public class LohnartDatevLodasRepository : RepositoryBase<LohnartDatevLodasRepository, int, LohnartDatevLodas>
    {
        
    }

}
