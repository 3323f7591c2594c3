/*
 * One timeline segment: type, start, optional end and reference id, with a NichtGewertet list that
 * starts empty.
 */
using System;
using System.Collections.Generic;

namespace ZeiterfassungSDK.DTOs.Timeline
{
    public class TimelineEntry
    {



        public TimelineEntryType Type { get; set; }

        public DateTime Start { get; set; }

        public DateTime? Ende { get; set; }

        public int? ReferenceID { get; set; }

        /// <summary>
        /// Empty while Ende is missing; otherwise the span is shown as hh:mm, so 8:30 to 17:15
        /// gives "08:45 h". The hh part drops whole days.
        /// </summary>
        public string Duration
        {
            get => !this.Ende.HasValue
                    ? string.Empty
                    : $"{(this.Ende.Value - this.Start).ToString("hh\\:mm")} h";
        }

        public List<TimelineEntry> NichtGewertet { get; set; } = new();

    }
}
