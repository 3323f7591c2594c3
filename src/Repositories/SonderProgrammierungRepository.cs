/*
 * Exposes SonderProgrammierung through RepositoryBase and adds nothing of its own.
 */
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.Repositories
{
    public class SonderProgrammierungRepository : RepositoryBase<SonderProgrammierungRepository, int, SonderProgrammierung>
    {
    }
}
