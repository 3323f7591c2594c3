using System;
using System.Globalization;

namespace ZeiterfassungSDK.Core.Classes
{
    /// <summary>
    /// A minute count shown as decimal hours with a comma, for example 90 as "1,50"; empty for
    /// null. TimeHelper.IndustrieTimespanStringToMinutes reads it back.
    /// </summary>
    public class IndustrieTimespan
    {
        public IndustrieTimespan(int? minuten)
        {
            Minuten = minuten;
        }

        public int? Minuten { get; }

        public override string ToString()
        {
            if (Minuten == null)
                return string.Empty;
            return Math.Round(Minuten.Value / 60m, 2).ToString("0.00", CultureInfo.GetCultureInfo("de-DE"));
        }
    }
}
