using Newtonsoft.Json;
using RestSharp;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Handler;

namespace ZeiterfassungSDK.Repositories
{
    /// <summary>
    /// The LohnartDatevLuGRepository class provides methods for interacting with the Datev LuG data in the repository.
    /// </summary>
    public class LohnartDatevLuGRepository : RepositoryBase<LohnartDatevLuGRepository, int, LohnartDatev>
    {
        
    }

}
