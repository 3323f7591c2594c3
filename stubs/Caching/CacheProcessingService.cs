// Stand-in for the outside caching package: an in-memory ICacheProcessingService. It keeps the
// offline bookings in order until an answer is saved for them, the answers of resent bookings,
// and the last terminal configuration list.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.DTOs;

namespace ZenraRo.Zeiterfassung.Caching.Interfaces
{
    public class CacheProcessingService : ICacheProcessingService
    {
        private readonly List<TerminalBuchenV2DTO> _queue = new List<TerminalBuchenV2DTO>();
        private List<TerminalConfigurationV2> _config = new List<TerminalConfigurationV2>();

        public List<(TerminalBuchenV2DTO Booking, string Response)> Responses { get; } = new List<(TerminalBuchenV2DTO, string)>();

        public void AddToCache(TerminalBuchenV2DTO booking)
        {
            lock (_queue)
                _queue.Add(booking);
        }

        public int GetQueue()
        {
            lock (_queue)
                return _queue.Count;
        }

        public Task<TerminalBuchenV2DTO> GetNextCacheEntry()
        {
            lock (_queue)
                return Task.FromResult(_queue.FirstOrDefault());
        }

        public void SaveResponse(TerminalBuchenV2DTO booking, string response)
        {
            lock (_queue)
            {
                _queue.Remove(booking);
                Responses.Add((booking, response));
            }
        }

        public Task SaveResponseAsync(TerminalBuchenV2DTO booking, string response)
        {
            SaveResponse(booking, response);
            return Task.CompletedTask;
        }

        public void ClearCache()
        {
            lock (_queue)
                _queue.Clear();
        }

        public Task SaveConfig(List<TerminalConfigurationV2> config)
        {
            _config = config ?? new List<TerminalConfigurationV2>();
            return Task.CompletedTask;
        }

        public Task<List<TerminalConfigurationV2>> GetConfig(string serial)
        {
            return Task.FromResult(_config.Where(x => x.Seriennummer == serial).ToList());
        }
    }
}
