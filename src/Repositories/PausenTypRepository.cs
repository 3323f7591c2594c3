/*
 * Repository for PausenTyp with Int32 keys, adding nothing to RepositoryBase.
 */
using System;

using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.Repositories
{
    public class PausenTypRepository : ZeiterfassungSDK.Core.Classes.RepositoryBase<PausenTypRepository, Int32, PausenTyp>
    {

    }
}
