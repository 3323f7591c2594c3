using System;

namespace ZeiterfassungSDK.DTOs
{
    /// <summary>
    /// One span on a timeline row and the value it stands for.
    /// </summary>
    public class TimeLineItemDTO<TValue>
    {
        public DateTime Start { get; set; }
        public DateTime Ende { get; set; }
        public TValue Value { get; set; }
    }
}
