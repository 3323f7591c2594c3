/*
 * A calendar week number with an optional first day of that week.
 */
using System;

namespace ZeiterfassungSDK.DTOs.Personalzeituebersicht
{
    public class WeekOverviewDto
    {
        public int CalendarWeek { get; set; }
        public DateTime? FirstDayOfWeek { get; set; }
    }
}
