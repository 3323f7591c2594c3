/*
 * Declares the int-keyed repository for FehlzeitenSchluesselKategorie entities; it adds no
 * members, so all its behaviour comes from RepositoryBase.
 */
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Entitys;
using RestSharp;
using Newtonsoft.Json;

namespace ZeiterfassungSDK.Repositories
{
    public class FehlzeitenSchluesselKategorieRepository : RepositoryBase<FehlzeitenSchluesselKategorieRepository, int, FehlzeitenSchluesselKategorie>
    {

    }
}
