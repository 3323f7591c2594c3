/*
 * Exposes RefreshToken through RepositoryBase, with int as the second type argument, and adds no
 * members of its own.
 */
namespace ZeiterfassungSDK.Repositories
{
    using ZeiterfassungSDK.Classes;
    using ZeiterfassungSDK.Core.Classes;
    using ZeiterfassungSDK.Handler;
    using ZeiterfassungSDK.Models;

    public class RefreshTokenRepository : RepositoryBase<RefreshTokenRepository, int, RefreshToken>
    {
    }
}
