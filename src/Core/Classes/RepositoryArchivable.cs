using System.Threading.Tasks;
using RestSharp;

namespace ZeiterfassungSDK.Core.Classes
{
    /// <summary>
    /// RepositoryBase with the archive call of entities that are archived instead of deleted.
    /// </summary>
    public class RepositoryArchivable<TRepo, TKey, TEntity> : RepositoryBase<TRepo, TKey, TEntity> where TRepo : class, new() where TEntity : class
    {
        public async Task<TEntity> Archive(TKey key)
        {
            return await Read<TEntity>(new RestRequest($"{Route}/archive/{key}", Method.Put));
        }
    }
}
