/*
 * Exposes Tagesplan through RepositoryBase, adding no members.
 */
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.Repositories
{
    public class TagesplanRepository : RepositoryBase<TagesplanRepository, int, Tagesplan>
    {
    }
}
