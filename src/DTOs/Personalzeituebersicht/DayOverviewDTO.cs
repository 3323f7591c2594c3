/*
 * Collects one day's time entries, breaks, absences, holidays, errors and job times with the Ist,
 * Soll, Pause and NichtGewertet totals, and derives display text and flags from them on each read,
 * with no caching. The Display flags sort the day into time, non-work, error, future or absence
 * states, and DisplayMultipleIncidences reports when these overlap. Null or empty lists yield "-",
 * null or zero rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Models;

namespace ZeiterfassungSDK.DTOs.Personalzeituebersicht
{
    public class DayOverviewDTO
    {
        public DateTime Date { get; set; }
        public decimal Ist { get; set; }
        public decimal Soll { get; set; }
        public decimal Pause { get; set; }
        public decimal NichtGewertet { get; set; }

        public List<Personalzeit> Personalzeits { get; set; }
        public List<PersonalzeitUnterbrechung> PersonalzeitUnterbrechungs { get; set; }
        public List<FehlerhafterTagDTO> Fehler { get; set; }
        public List<Fehlzeit> Fehlzeits { get; set; }
        public List<Feiertag> Feiertag { get; set; }
        public List<Auftragszeit> Auftragszeits { get; set; }

        /// <summary>
        /// Earliest raw Start, formatted as H:mm; GewertetStart is ignored here, unlike in
        /// TotalStartTime.
        /// </summary>
        public string TotalStart
            =>
            (
                    this.Personalzeits is null
                    || !Personalzeits.Any()
            )
                ? "-"
                : this.Personalzeits.Min(x => x.Start).ToString("H:mm");

        /// <summary>
        /// Max skips null Ende values, so open entries are passed over while any closed one exists;
        /// the result is "-" only when every Ende is null.
        /// </summary>
        public string TotalEnde
            =>
            (
                    this.Personalzeits is null
                    || !Personalzeits.Any()
            )
                ? "-"
                : (this.Personalzeits.Max(x => x.Ende)?.ToString("H:mm") ?? "-");
        public DateTime? TotalStartTime
            =>
            (
                    this.Personalzeits is null
                    || !Personalzeits.Any()
            )
                ? default(DateTime?)
                : this.Personalzeits.Min(x => x.GewertetStart ?? x.Start);

        /// <summary>
        /// Null as soon as any entry lacks Ende, so one open entry hides the day's end; otherwise
        /// it is the latest value of GewertetEnde, falling back to Ende for each entry.
        /// </summary>
        public DateTime? TotalEndTime
            =>
            (
                    this.Personalzeits is null
                    || !Personalzeits.Any()
                    || this.Personalzeits.Any(x => !x.Ende.HasValue)
            )
                ? default(DateTime?)
                : this.Personalzeits.Max(x => x.GewertetEnde ?? x.Ende);

        /// <summary>
        /// Sums Dauer and divides by 60, so 90 becomes "1.50 h"; the decimal separator follows the
        /// current culture.
        /// </summary>
        public string SmokeSum
            =>
            (
                    this.PersonalzeitUnterbrechungs is null
                    || !PersonalzeitUnterbrechungs.Any()
            )
                ? "-"
                : $"{(PersonalzeitUnterbrechungs.Sum(x => x.Dauer) / 60f):F2} h";

        public List<PersonalzeitDTO> MappedPersonalzeits =>
            this.Personalzeits?.Select(x => new PersonalzeitDTO(x))
                .ToList();

        public List<PersonalzeitUnterbrechungDTO> MappedUnterbrechungs =>
            this.PersonalzeitUnterbrechungs?.Select(x => new PersonalzeitUnterbrechungDTO(x))
                .ToList();

        public string DateFriendly => $"{this.Date:MMMM, dd}";
        /// <summary>
        /// Ist is divided by Soll/60, which treats Soll as minutes and Ist as hours: Ist 4 and Soll
        /// 480 give 4 / 8 * 100 = 50. A Soll of zero returns 0 instead of dividing.
        /// </summary>
        public decimal Percentage =>
            this.Soll == decimal.Zero
                ? 0
                : (this.Ist / (this.Soll / 60M)) * 100;
        /// <summary>
        /// Anything above 100 is shown as 100%; other values print the raw decimal without
        /// rounding.
        /// </summary>
        public string PercentageFriendly
            =>
            $"{(Percentage > 100 ? "100%" : $"{Percentage}%")}";

        public string IstFriendlySingle => $"{Ist:F1} h";
        public string Day => $"{Date:dd}";
        public string Weekday => $"{Date:dddd}";
        public string Month => $"{Date:MMMM}";
        public bool HasFehlzeit => this.Fehlzeits?.Any() ?? false;
        public string Fehlzeibezeichnung => this.Fehlzeits?.FirstOrDefault()?.FehlzeitenSchluessel?.Beschreibung ?? "N/A";
        public bool IsNonWorkDay => this.HasFehlzeit is not true && Soll is decimal.Zero;
        public bool HasFehler
            =>
            this.Fehler?.Any() == true && IsFuture is not true;
        public string FehlerText => this.Fehler?.FirstOrDefault()?.FriendlyTitle;


        public bool DisplayTime => IsNonWorkDay is not true && HasFehlzeit is not true && HasFehler is not true && IsFuture is not true;

        public bool DisplayNonWorkDay => IsNonWorkDay && HasFehler is not true;
        public bool DisplayError => HasFehler;
        public bool DisplayFuture => IsNonWorkDay is not true && HasFehlzeit is not true && HasFehler is not true && IsFuture;
        /// <summary>
        /// Counts how many of the five state flags are true. An absence day with an error sets
        /// HasFehlzeit and DisplayError, so the count is 2 and the result is true.
        /// </summary>
        public bool DisplayMultipleIncidences => (new[]
                {
                    DisplayError, DisplayFuture, DisplayNonWorkDay, DisplayTime, HasFehlzeit
                })
            .Count(x => x) >= 2;

        /// <summary>
        /// Compares against the local machine date, so the result changes at local midnight.
        /// </summary>
        public bool IsFuture => Date.Date > DateTime.Now.Date;
        public string IstFriendly => $"{Ist:F2} h";
        public string SollFriendly => $"{Soll / 60M:F2} h";
        public string NichtGewertetFriendly => $"{NichtGewertet:F0} m";
        /// <summary>
        /// Adds the break Dauer sum to Pause and shows minutes, with a null break list counting as
        /// 0: 15 + 30 gives "45 m".
        /// </summary>
        public string TotalPausen => $"{(this.PersonalzeitUnterbrechungs?.Sum(x => x.Dauer) ?? 0) + Pause:F0} m";
    }
}
