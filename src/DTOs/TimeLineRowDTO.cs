using System.Collections.Generic;

namespace ZeiterfassungSDK.DTOs
{
    /// <summary>
    /// One row of a timeline, such as one employee, with its items.
    /// </summary>
    public class TimeLineRowDTO<TItem, TValue>
    {
        public string Title { get; set; }
        public List<TItem> Items { get; set; }
    }
}
