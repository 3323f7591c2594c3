/*
 * One day's data for grouping by GroupKey. It holds the day's Personalzeit and Fehlzeit lists, the
 * daily working TimeSpan, and the optional first gewertet start and last gewertet end. Its ID is a
 * double.
 */
using System;
using System.Collections.Generic;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DTOs
{
    public class KWgroupableDayDTO
    {
        public double ID { get; set; }
        public DateTime Date { get; set; }
        public int GroupKey { get; set; }
        public List<Personalzeit> DailyPersonalzeits { get; set; }
        public List<Fehlzeit> DailyFehlzeits { get; set; }
        public TimeSpan ArbeitszeitDaily { get; set; }
        public DateTime? FirstDailyStartGewertet { get; set; }
        public DateTime? LastDailyEndeGwertet { get; set; }
    }
}
