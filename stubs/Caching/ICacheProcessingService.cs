// Stand-in for the outside caching package behind TerminalService's offline mode: the interface
// with the members TerminalService calls. CacheProcessingService beside it is a small in-memory
// implementation.
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;

namespace ZenraRo.Zeiterfassung.Caching.Interfaces
{
    public interface ICacheProcessingService
    {
        void AddToCache(TerminalBuchenV2DTO booking);
        int GetQueue();
        Task<TerminalBuchenV2DTO> GetNextCacheEntry();
        void SaveResponse(TerminalBuchenV2DTO booking, string response);
        Task SaveResponseAsync(TerminalBuchenV2DTO booking, string response);
        void ClearCache();
        Task SaveConfig(List<TerminalConfigurationV2> config);
        Task<List<TerminalConfigurationV2>> GetConfig(string serial);
    }
}
