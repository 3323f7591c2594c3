using System;
using System.Collections.Generic;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DependencyInjection.Logic
{
    /// <summary>
    /// State the Logic classes share: whether a period runs (null: unknown), the open period and
    /// the summed hours per calendar week key.
    /// </summary>
    public class CacheLogic
    {
        public bool? IsActive { get; set; }
        public Personalzeit ActivePze { get; set; }
        public Dictionary<int, TimeSpan> WeeklyPZEsum { get; set; } = new Dictionary<int, TimeSpan>();
    }
}
