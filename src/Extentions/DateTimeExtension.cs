/*
 * Extension methods for DateTime values plus small chaining helpers. The relative-date methods
 * count whole calendar days between a date and the local current date and pick a German phrase by
 * range. The other methods build year-month strings, week numbers and weekday offsets, or drop
 * seconds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace ZeiterfassungSDK.Extentions
{
    public static class DateTimeExtension
    {
        public static IEnumerable<DateTime> EachDay(DateTime from, DateTime thru)
        {
            // Yields each date from from.Date through thru.Date inclusive, each at midnight;
            // nothing is yielded when thru lies on an earlier day.
            for (var day = from.Date; day.Date <= thru.Date; day = day.AddDays(1))
                yield return day;
        }
        public static string Friendly(this DateTime date)
        {
            DateTime CurrentDateTime = DateTime.Now;
            // Both sides are cut to midnight, so this counts calendar days rather than 24-hour
            // spans: a time late today, seen just after the next midnight, already gives -1.
            int diffDays = (int)(date.Date - CurrentDateTime.Date).TotalDays;
            string weekday = date.ToString("dddd", new CultureInfo("de-DE"));
            string time = date.ToString("HH:mm", new CultureInfo("de-DE"));

            if (diffDays == 0)
            {
                return "Heute um " + time;
            }
            if (diffDays == 1)
            {
                return "Morgen um " + time;
            }
            if (diffDays == 2)
            {
                return "Übermorgen um " + time;
            }
            if (diffDays == -1)
            {
                return "Gestern um " + time;
            }
            if (diffDays == -2)
            {
                return "Vorgestern um " + time;
            }
            if (diffDays >= 3 && diffDays <= 6)
            {
                // From 3 to 6 days the count itself is reported, so +4 gives "In 4 Tagen".
                return string.Format("In {0} {1}", diffDays, GetPluralForm(diffDays, "Tag", "Tagen"));
            }
            if (diffDays <= -3 && diffDays >= -6)
            {
                return string.Format("Vor {0} {1}", Math.Abs(diffDays), GetPluralForm(Math.Abs(diffDays), "Tag", "Tagen"));
            }
            if (diffDays >= 7 && diffDays <= 13)
            {
                return "Nächste Woche " + weekday;
            }
            if (diffDays <= -7 && diffDays >= -13)
            {
                return "Letzte Woche " + weekday;
            }
            if (diffDays >= 14 && diffDays <= 27)
            {
                // Integer division truncates: 20 days gives 20 / 7 = 2, so "In 2 Wochen".
                int wochen = diffDays / 7;
                return string.Format("In {0} {1}", wochen, GetPluralForm(wochen, "Woche", "Wochen"));
            }
            if (diffDays <= -14 && diffDays >= -27)
            {
                // Dividing before Math.Abs also truncates toward zero: -20 / 7 = -2, giving "Vor 2
                // Wochen".
                int wochen = Math.Abs(diffDays / 7);
                return string.Format("Vor {0} {1}", wochen, GetPluralForm(wochen, "Woche", "Wochen"));
            }
            if (diffDays > 27 && diffDays <= 60)
            {
                return "In einem Monat";
            }
            if (diffDays < -27 && diffDays >= -60)
            {
                return "Vor einem Monat";
            }
            if (diffDays > 60 && diffDays <= 365)
            {
                // Months are counted as 30-day blocks: 90 days gives 3, and 365 days gives 12.
                int monate = diffDays / 30;
                return string.Format("In {0} {1}", monate, GetPluralForm(monate, "Monat", "Monaten"));
            }
            if (diffDays < -60 && diffDays >= -365)
            {
                int monate = Math.Abs(diffDays / 30);
                return string.Format("Vor {0} {1}", monate, GetPluralForm(monate, "Monat", "Monaten"));
            }
            if (diffDays > 365 && diffDays <= 730)
            {
                return "In einem Jahr";
            }
            if (diffDays < -365 && diffDays >= -730)
            {
                return "Vor einem Jahr";
            }
            if (diffDays > 730)
            {
                // Years are counted as 365-day blocks, so 800 days gives "In 2 Jahren".
                int jahre = diffDays / 365;
                return string.Format("In {0} Jahren", jahre);
            }
            if (diffDays < -730)
            {
                int jahre = Math.Abs(diffDays / 365);
                return string.Format("Vor {0} Jahren", jahre);
            }
            return date.ToString("dd.MM.yyyy");
        }

        /// <summary>
        /// Names only today, the next two days, the previous two days, and days 7 to 13 in either
        /// direction, each with the time. Any other distance, including 3 to 6 days, falls back to
        /// the current culture's long date pattern.
        /// </summary>
        public static string FriendlyDetailed(this DateTime date)
        {
            DateTime CurrentDateTime = DateTime.Now;
            int diffDays = (int)(date.Date - CurrentDateTime.Date).TotalDays;
            string weekday = date.ToString("dddd", new CultureInfo("de-DE"));
            string time = date.ToString("HH:mm", new CultureInfo("de-DE"));

            if (diffDays == 0)
            {
                return "Heute " + time;
            }
            if (diffDays == 1)
            {
                return "Morgen " + time;
            }
            if (diffDays == 2)
            {
                return "Übermorgen " + time;
            }
            if (diffDays == -1)
            {
                return "Gestern " + time;
            }
            if (diffDays == -2)
            {
                return "Vorgestern " + time;
            }
            if (diffDays >= 7 && diffDays <= 13)
            {
                return "Nächste Woche " + weekday + " " + time;
            }
            if (diffDays <= -7 && diffDays >= -13)
            {
                return "Letzte Woche " + weekday + " " + time;
            }
            return date.ToString("D");
        }

        private static string GetPluralForm(int number, string singular, string plural)
        {
            return number == 1 ? singular : plural;
        }

        public static string ToZeiterfassungString(this DateTime d, bool IncludeDay = true)
        {
            // The parts are not zero-padded, so month 3 and day 5 end in "-3-5"; without the day,
            // only year and month are joined.
            if (!IncludeDay)
                return $"{d.Year}-{d.Month}";
            else
                return $"{d.Year}-{d.Month}-{d.Day}";
        }

        public static int GetKW(this DateTime date)
        {
            // The calendar, week rule and first weekday all come from the current culture, so one
            // date can give different week numbers under different cultures.
            CultureInfo myCI = CultureInfo.CurrentCulture;
            var myCal = myCI.Calendar;
            CalendarWeekRule myCWR = myCI.DateTimeFormat.CalendarWeekRule;
            DayOfWeek myFirstDOW = myCI.DateTimeFormat.FirstDayOfWeek;

            return myCal.GetWeekOfYear(date, myCWR, myFirstDOW);
        }

        public static DateTime TrimSeconds(this DateTime a)
        {
            // Rebuilding from the parts drops seconds and sub-second ticks but keeps Kind.
            return new DateTime(a.Year, a.Month, a.Day, a.Hour, a.Minute, 0, a.Kind);
        }

        public static DateTime GetWeekDay(this DateTime a, int day)
        {
            // DayOfWeek counts from Sunday = 0, so day is an offset from the Sunday that starts
            // a's week: a Wednesday with day 1 moves back two days to Monday. The time of day is
            // kept.
            return a.AddDays(-(int)a.DayOfWeek + day);
        }

        /// <summary>
        /// Hands the receiver out through value and also returns it, so a value in the middle of a
        /// call chain can be captured.
        /// </summary>
        public static T Out<T>(this T a, out T value)
        {
            value = a;
            return a;
        }
        /// <summary>
        /// Runs action on the receiver, then returns the receiver so further calls can follow.
        /// </summary>
        public static T ThenDo<T>(this T a, Action<T> action)
        {
            action(a);
            return a;
        }
        /// <summary>
        /// Awaits the given task, then completes with the receiver unchanged.
        /// </summary>
        public async static Task<T> ThenDoAsync<T>(this T a, Task action)
        {
            await action;
            return a;
        }
        public static void ThenDo<T>(this Action a, Action action)
        {
            action();
        }
        public async static Task ThenDoAsync<T>(this Task a, Task action)
        {
            await action;
            return;
        }
    }
}
