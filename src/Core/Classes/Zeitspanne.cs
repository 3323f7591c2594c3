using System;

namespace ZeiterfassungSDK.Core.Classes
{
    /// <summary>
    /// A minute count shown as "h:mm", for example 90 as "1:30" and -90 as "-1:30"; empty for
    /// null. TimeHelper.TimeSpanStringToMinutes reads it back.
    /// </summary>
    public class Zeitspanne
    {
        public Zeitspanne(int? minuten)
        {
            Minuten = minuten;
        }

        public int? Minuten { get; }

        public override string ToString()
        {
            if (Minuten == null)
                return string.Empty;
            int value = Math.Abs(Minuten.Value);
            return $"{(Minuten < 0 ? "-" : "")}{value / 60}:{value % 60:00}";
        }
    }
}
