/*
 * Repository for Monatsumbuchung keyed by Int32; it declares no members, so every operation it
 * offers comes from RepositoryBase.
 */
using System;

using ZeiterfassungSDK.Entitys;

using RestSharp;
using ZeiterfassungSDK.Handler;

using Newtonsoft.Json;
using ZeiterfassungSDK.Classes;

namespace ZeiterfassungSDK.Repositories
{
    public class MonatsumbuchungRepository : ZeiterfassungSDK.Core.Classes.RepositoryBase<MonatsumbuchungRepository, Int32, Monatsumbuchung>
    {

    }
}
