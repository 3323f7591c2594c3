/*
 * xUnit tests pin the observable behaviour of the SDK helpers: the validators handed out by
 * ValidatorFactory, the two minute parsers and the string views of minute fields, the flattening
 * into PzeAzeVM, date wording and week arithmetic, the computed display properties of the day
 * DTOs, and the object, enum and token helpers. Every test builds its inputs in code and asserts
 * exact results, so a change to wording, rounding or sign handling fails here. Several tests are
 * anchored on DateTime.Now.
 */
using System.ComponentModel;
using System.Globalization;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using ZeiterfassungSDK.DependencyInjection.Logic;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.DTOs.Personalzeituebersicht;
using ZeiterfassungSDK.DTOs.Timeline;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Helper;
using ZeiterfassungSDK.Helper.Validator;

namespace ZeiterfassungSDK.Tests;

public class ValidationTests
{
    private readonly ValidatorFactory factory = new();

    /// <summary>
    /// Returns null when the validator accepts the item and the out message otherwise, so
    /// Assert.Null means no rule fired. There is one overload per validated type.
    /// </summary>
    private string Check(Personalzeit p) => factory.CreateValidator<Personalzeit>().Validate(p, out var e) ? null : e;
    private string Check(PersonalzeitUnterbrechung u) => factory.CreateValidator<PersonalzeitUnterbrechung>().Validate(u, out var e) ? null : e;

    /// <summary>
    /// All times are offsets from one captured now. Eight hours ago to one hour ago passes, and
    /// each failing case breaks one rule.
    /// </summary>
    [Fact]
    public void PersonalzeitValidationReportsEachFailure()
    {
        var now = DateTime.Now;
        Assert.Null(Check(new Personalzeit { Start = now.AddHours(-8), Ende = now.AddHours(-1) }));
        // Twenty hours ago to one hour ago is a 19-hour span, more than the 18 Stunden named in
        // the message.
        Assert.Contains("18 Stunden", Check(new Personalzeit { Start = now.AddHours(-20), Ende = now.AddHours(-1) }));
        Assert.Contains("vor dem Startdatum", Check(new Personalzeit { Start = now.AddHours(-1), Ende = now.AddHours(-2) }));
        Assert.Contains("Zukunft", Check(new Personalzeit { Start = now.AddHours(-1), Ende = now.AddHours(1) }));
    }

    /// <summary>
    /// The booking runs from four hours ago to one hour ago. An interruption three hours ago with
    /// PersonalzeitID 1 lies inside it and passes.
    /// </summary>
    [Fact]
    public void UnterbrechungValidationReportsEachFailure()
    {
        var now = DateTime.Now;
        var booking = new Personalzeit { Start = now.AddHours(-4), Ende = now.AddHours(-1) };
        Assert.Null(Check(new PersonalzeitUnterbrechung { PersonalzeitID = 1, Start = now.AddHours(-3), Dauer = 30, Personalzeit = booking }));
        Assert.Contains("keine Personalzeit", Check(new PersonalzeitUnterbrechung { PersonalzeitID = 0, Start = now.AddHours(-3), Dauer = 30 }));
        Assert.Contains("Zukunft", Check(new PersonalzeitUnterbrechung { PersonalzeitID = 1, Start = now, Dauer = 30 }));
        // Five hours ago is before the booking's start four hours ago, so the interruption falls
        // outside it.
        Assert.Contains("nicht innerhalb", Check(new PersonalzeitUnterbrechung { PersonalzeitID = 1, Start = now.AddHours(-5), Dauer = 30, Personalzeit = booking }));
    }

    /// <summary>
    /// Asking for a type that has no validator, here Mitarbeiter, throws ArgumentException.
    /// </summary>
    [Fact]
    public void UnregisteredTypeHasNoValidator()
    {
        Assert.Throws<ArgumentException>(() => factory.CreateValidator<Mitarbeiter>());
    }
}

public class TimeEntryTests
{
    /// <summary>
    /// Industrie strings are decimal hours with a comma, times 60: 1,5 gives 90, -2,25 gives -135,
    /// and a bare 3 gives 180.
    /// </summary>
    [Fact]
    public void ParsersReadDecimalHoursAndHoursMinutes()
    {
        Assert.Equal(90, TimeHelper.IndustrieTimespanStringToMinutes("1,5"));
        Assert.Equal(-135, TimeHelper.IndustrieTimespanStringToMinutes("-2,25"));
        Assert.Equal(180, TimeHelper.IndustrieTimespanStringToMinutes("3"));
        // Empty input gives 0 for the Industrie parser but null for the h:mm parser below.
        Assert.Equal(0, TimeHelper.IndustrieTimespanStringToMinutes(""));
        Assert.Null(TimeHelper.IndustrieTimespanStringToMinutes("abc"));
        // only a whole input in the format is read: no extra text, at most two fraction digits
        Assert.Null(TimeHelper.IndustrieTimespanStringToMinutes("1a"));
        Assert.Null(TimeHelper.IndustrieTimespanStringToMinutes("1,567"));
        Assert.Null(TimeHelper.TimeSpanStringToMinutes("1:30 Uhr"));

        // The h:mm parser applies the sign to the whole value, so -1:30 is -90. A minute part of
        // 75 is rejected.
        Assert.Equal(90, TimeHelper.TimeSpanStringToMinutes("1:30"));
        Assert.Equal(-90, TimeHelper.TimeSpanStringToMinutes("-1:30"));
        Assert.Null(TimeHelper.TimeSpanStringToMinutes(""));
        Assert.Null(TimeHelper.TimeSpanStringToMinutes("1:75"));
    }

    /// <summary>
    /// The Industrie and Zeitspanne views format minute fields and the parsers read them back. 90
    /// renders as 1,50 and 1:30, and -135 as -2,25 and -2:15.
    /// </summary>
    [Fact]
    public void MinuteViewsAreReadBackByTheParsers()
    {
        var day = new VerwaltungTagesergebnisDTO { Sollzeit = 90, Gleitzeit = -135 };
        Assert.Equal("1,50", day.SollzeitIndustrie.ToString());
        Assert.Equal("1:30", day.SollzeitZeitspanne.ToString());
        Assert.Equal("-2,25", day.GleitzeitIndustrie.ToString());
        Assert.Equal("-2:15", day.GleitzeitZeitspanne.ToString());
        Assert.Equal(-135, TimeHelper.IndustrieTimespanStringToMinutes(day.GleitzeitIndustrie.ToString()));
        Assert.Equal(-135, TimeHelper.TimeSpanStringToMinutes(day.GleitzeitZeitspanne.ToString()));
        Assert.Equal("", day.UnterbrechungenIndustrie.ToString());
        Assert.Equal("", day.UnterbrechungenZeitspanne.ToString());
        // a day without an account list sums to zero, also when it is serialised
        Assert.Equal(("0,00", "0:00"), (day.SumTagesergebnisKontosIndustrie.ToString(), day.SumTagesergebnisKontosZeitspanne.ToString()));
        Assert.Contains("\"SumTagesergebnisKontos\":0", Newtonsoft.Json.JsonConvert.SerializeObject(day));

        // 47 minutes is 0.783 hours, so a two-decimal view like the 1,50 above cannot show it
        // exactly. The test still requires the round trip to return 47.
        var konto = new VerwaltungTagesergebnisKontoDTO { Zeit = 47 };
        Assert.Equal(47, TimeHelper.IndustrieTimespanStringToMinutes(konto.ZeitIndustrie.ToString()));
        Assert.Equal("0:47", konto.ZeitZeitspanne.ToString());
    }

    /// <summary>
    /// One day gives one view model. The Personalnummer from the outer DTO is also copied onto the
    /// day's Personalzeit row.
    /// </summary>
    [Fact]
    public void BuildPzeAzeVMFlattensDaysAndJoinsTheSecondDescription()
    {
        var day = new PzeAzeDTO
        {
            Datum = new DateTime(2024, 3, 4), SumPZE = 480, SumAze = 300,
            MinimalPersonalzeitDTOs = new() { new MinimalPersonalzeitDTO { PersonalzeitID = 7, BuchungsgrundBezeichnung = "Büro" } },
            MinimalAuftragszeitDTOs = new()
            {
                new MinimalAuftragszeitDTO { AuftragszeitID = 1, AuftragBezeichnung = "Montage", AuftragBezeichnung2 = "Halle 2" },
                new MinimalAuftragszeitDTO { AuftragszeitID = 2, AuftragBezeichnung = "Wartung", AuftragBezeichnung2 = "" }
            }
        };
        var vm = ZeitenHelper.BuildPzeAzeVM(new PzeAzeDataDTO { MitarbeiterID = 3, MitarbeiterPersonalnummer = "P3", PzeAzeDTOs = new() { day } });

        var single = Assert.Single(vm);
        Assert.Equal((3, "P3", 480, 300), (single.MitarbeiterID, single.MitarbeiterPersonalnummer, single.SumPze, single.SumAze));
        Assert.Equal("P3", single.MinimalPersonalzeitVMs.Single().MitarbeiterPersonalnummer);
        // The second description is appended in brackets only when it is not empty, so Wartung
        // stays bare.
        Assert.Equal(new[] { "Montage (Halle 2)", "Wartung" }, single.MinimalAuftragszeitVMs.Select(x => x.AuftragBezeichnung));
    }
}

public class DateTests
{
    /// <summary>
    /// Takes one sample per wording band: named days with a time up to two days either way, then
    /// counts of days, a weekday for next or last week, then weeks, months and years. 20 days
    /// already reads as 2 weeks, and 75 days as 2 months.
    /// </summary>
    [Fact]
    public void FriendlyNamesEachRange()
    {
        // Noon today fixes the time part at 12:00, so only the day offset varies.
        var now = DateTime.Now.Date.AddHours(12);
        var time = now.ToString("HH:mm");
        var expected = new Dictionary<int, string>
        {
            [0] = "Heute um " + time, [1] = "Morgen um " + time, [2] = "Übermorgen um " + time,
            [-1] = "Gestern um " + time, [-2] = "Vorgestern um " + time, [4] = "In 4 Tagen", [-3] = "Vor 3 Tagen",
            [8] = "Nächste Woche " + now.AddDays(8).ToString("dddd", new CultureInfo("de-DE")),
            [-8] = "Letzte Woche " + now.AddDays(-8).ToString("dddd", new CultureInfo("de-DE")),
            [20] = "In 2 Wochen", [-14] = "Vor 2 Wochen", [40] = "In einem Monat", [-40] = "Vor einem Monat",
            [75] = "In 2 Monaten", [-75] = "Vor 2 Monaten", [400] = "In einem Jahr", [-400] = "Vor einem Jahr",
            [800] = "In 2 Jahren", [-800] = "Vor 2 Jahren"
        };
        foreach (var (days, text) in expected)
            Assert.Equal(text, now.AddDays(days).Friendly());
    }

    /// <summary>
    /// Near days get a name plus HH:mm, nine days ahead gets the next-week prefix, and four days
    /// ahead falls back to the culture's long date pattern D.
    /// </summary>
    [Fact]
    public void FriendlyDetailedNamesNearDaysAndFallsBackToTheDate()
    {
        var now = DateTime.Now.Date.AddHours(9);
        Assert.Equal("Heute 09:00", now.FriendlyDetailed());
        Assert.Equal("Vorgestern 09:00", now.AddDays(-2).FriendlyDetailed());
        Assert.StartsWith("Nächste Woche ", now.AddDays(9).FriendlyDetailed());
        Assert.Equal(now.AddDays(4).ToString("D"), now.AddDays(4).FriendlyDetailed());
    }

    /// <summary>
    /// Month and day are written without zero padding. EachDay includes both ends, so a span two
    /// days long gives three days and a backwards span gives none. GetWeekDay(1) moves a Sunday to
    /// the following Monday.
    /// </summary>
    [Fact]
    public void DateHelpers()
    {
        var date = new DateTime(2024, 3, 5, 10, 20, 30, 400);
        Assert.Equal("2024-3-5", date.ToZeiterfassungString());
        Assert.Equal("2024-3", date.ToZeiterfassungString(false));
        Assert.Equal(3, DateTimeExtension.EachDay(date, date.AddDays(2)).Count());
        Assert.Empty(DateTimeExtension.EachDay(date, date.AddDays(-1)));
        Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 0), date.TrimSeconds());
        Assert.Equal(new DateTime(2024, 3, 4), new DateTime(2024, 3, 3).GetWeekDay(1));
    }

    /// <summary>
    /// The results match ISO 8601 weeks: week 1 can begin in the previous December, year 0 and week
    /// 54 throw, and a Sunday maps back six days to its Monday.
    /// </summary>
    [Fact]
    public void MondayOfWeekAndOfCurrentWeek()
    {
        Assert.Equal(new DateTime(2024, 12, 30), PersonalzeitOverviewLogic.GetMondayOfWeek(2025, 1));
        Assert.Equal(new DateTime(2024, 3, 4), PersonalzeitOverviewLogic.GetMondayOfWeek(2024, 10));
        Assert.Throws<ArgumentOutOfRangeException>(() => PersonalzeitOverviewLogic.GetMondayOfWeek(0, 1));
        Assert.Throws<ArgumentOutOfRangeException>(() => PersonalzeitOverviewLogic.GetMondayOfWeek(2024, 54));
        Assert.Equal(new DateTime(2024, 12, 9), PersonalzeitOverviewLogic.GetMondayOfCurrentWeek(new DateTime(2024, 12, 15)));
    }
}

public class DisplayValueTests
{
    /// <summary>
    /// TotalStart shows the raw 8:00, while TotalStartTime and the mapped rows take the rated 8:15.
    /// The end is the last Ende, 16:30.
    /// </summary>
    [Fact]
    public void DayOverviewComputesTimesSumsAndPercentage()
    {
        // The invariant culture fixes the decimal point, so the sum reads 1.50 and not 1,50.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var day = new DayOverviewDTO
        {
            Date = new DateTime(2024, 3, 4), Ist = 6, Soll = 480, Pause = 15,
            Personalzeits = new()
            {
                new Personalzeit { PersonalzeitID = 1, Start = new DateTime(2024, 3, 4, 8, 0, 0), GewertetStart = new DateTime(2024, 3, 4, 8, 15, 0), Ende = new DateTime(2024, 3, 4, 12, 0, 0) },
                new Personalzeit { PersonalzeitID = 2, Start = new DateTime(2024, 3, 4, 13, 0, 0), Ende = new DateTime(2024, 3, 4, 16, 30, 0) }
            },
            PersonalzeitUnterbrechungs = new() { new PersonalzeitUnterbrechung { Dauer = 60 }, new PersonalzeitUnterbrechung { Dauer = 30 } }
        };
        Assert.Equal(("8:00", "16:30"), (day.TotalStart, day.TotalEnde));
        Assert.Equal(new DateTime(2024, 3, 4, 8, 15, 0), day.TotalStartTime);
        Assert.Equal(new DateTime(2024, 3, 4, 16, 30, 0), day.TotalEndTime);
        // SmokeSum adds the interruptions: 60 + 30 = 90 minutes, which is 1.50 h. TotalPausen also
        // adds Pause: 90 + 15 = 105.
        Assert.Equal("1.50 h", day.SmokeSum);
        Assert.Equal("105 m", day.TotalPausen);
        // The numbers fit Ist in hours against Soll in minutes: 6 h is 360 of 480 minutes, which
        // is 75.
        Assert.Equal(75m, day.Percentage);
        Assert.Equal(new DateTime(2024, 3, 4, 8, 15, 0), day.MappedPersonalzeits[0].Start);
        Assert.True(day.DisplayTime);

        // A booking with no Ende leaves the day open, so TotalEndTime becomes null.
        day.Personalzeits.Add(new Personalzeit { Start = new DateTime(2024, 3, 4, 17, 0, 0) });
        Assert.Null(day.TotalEndTime);
        Assert.Equal("-", new DayOverviewDTO().TotalStart);
        // Ist 9 is 540 of 480 minutes and is shown capped at 100%. Without Soll the percentage is
        // 0.
        Assert.Equal("100%", new DayOverviewDTO { Ist = 9, Soll = 480 }.PercentageFriendly);
        Assert.Equal(0, new DayOverviewDTO { Ist = 9 }.Percentage);
    }

    /// <summary>
    /// A past day with no Soll is a non-work day without times. An absence sets HasFehlzeit, clears
    /// the non-work flag and supplies its key's Beschreibung as the label.
    /// </summary>
    [Fact]
    public void DayOverviewDisplayFlags()
    {
        var past = new DateTime(2024, 3, 4);
        var absence = new List<Fehlzeit> { new() { FehlzeitenSchluessel = new FehlzeitenSchluessel { Beschreibung = "Urlaub" } } };
        var error = new List<FehlerhafterTagDTO> { new() { FriendlyTitle = "Ende fehlt" } };

        var nonWork = new DayOverviewDTO { Date = past };
        Assert.True(nonWork.DisplayNonWorkDay && !nonWork.DisplayTime);
        var leave = new DayOverviewDTO { Date = past, Fehlzeits = absence };
        Assert.Equal((true, false, false, "Urlaub"), (leave.HasFehlzeit, leave.DisplayTime, leave.IsNonWorkDay, leave.Fehlzeibezeichnung));
        // Errors together with an absence on a day with Soll show the error text and set the
        // multiple-incidences flag.
        var faulty = new DayOverviewDTO { Date = past, Soll = 480, Fehler = error, Fehlzeits = absence };
        Assert.Equal((true, "Ende fehlt", true), (faulty.DisplayError, faulty.FehlerText, faulty.DisplayMultipleIncidences));
        // On a future day only DisplayFuture is set, and errors and times stay hidden.
        var future = new DayOverviewDTO { Date = DateTime.Now.AddDays(3), Soll = 480, Fehler = error };
        Assert.Equal((true, false, false), (future.DisplayFuture, future.DisplayError, future.DisplayTime));
    }

    /// <summary>
    /// Six rated and two unrated bookings give 4 and "+4". With neither list set the result is 0
    /// and empty text.
    /// </summary>
    [Fact]
    public void AdditionalTimesAndTimelineDuration()
    {
        var rated = Enumerable.Range(0, 6).Select(_ => new Personalzeit()).ToList();
        var day = new VerwaltungTagesergebnisDTO { Personalzeits = rated, PersonalzeitsNichtGewertet = new() { new(), new() } };
        Assert.Equal((4, "+4"), (day.AdditionalTimes, day.AdditionalTimesStr));
        Assert.Equal((0, ""), (new VerwaltungTagesergebnisDTO().AdditionalTimes, new VerwaltungTagesergebnisDTO().AdditionalTimesStr));

        // Duration is zero-padded hh:mm with an h suffix: 8:00 to 16:30 gives 08:30 h. An entry
        // without Ende gives empty text.
        Assert.Equal("08:30 h", new TimelineEntry { Start = new DateTime(2024, 3, 4, 8, 0, 0), Ende = new DateTime(2024, 3, 4, 16, 30, 0) }.Duration);
        Assert.Equal("", new TimelineEntry { Start = DateTime.Now }.Duration);
    }
}

public class ObjectHelperTests
{
    private enum Marked
    {
        [Description("erster")] First,
        Second
    }

    /// <summary>
    /// A new group starts wherever the predicate fails for two neighbours, so 3 to 5 and 6 to 9
    /// break the runs into 1-3, 5-6 and 9. No input gives no groups.
    /// </summary>
    [Fact]
    public void GroupConsecutiveSplitsRuns()
    {
        var groups = new[] { 1, 2, 3, 5, 6, 9 }.GroupConsecutive((a, b) => b == a + 1).ToList();
        Assert.Equal(new[] { new[] { 1, 2, 3 }, new[] { 5, 6 }, new[] { 9 } }, groups.Select(g => g.ToArray()));
        Assert.Empty(Array.Empty<int>().GroupConsecutive((a, b) => true));
    }

    /// <summary>
    /// Both helpers copy only the top-level object. The value fields match, but the Fehlzeits list
    /// is the same instance, so a change to it shows in the source and in both copies.
    /// </summary>
    [Fact]
    public void ClonesAreShallowCopies()
    {
        var source = new PzeAzeDTO { Istzeit = 5, Fehlzeits = new() };
        var copy = source.CloneIntoNewInstance();
        var clone = source.CloneObject();
        Assert.NotSame(source, copy);
        Assert.NotSame(source, clone);
        Assert.Equal((5, 5), (copy.Istzeit, clone.Istzeit));
        Assert.Same(source.Fehlzeits, copy.Fehlzeits);
        Assert.Same(source.Fehlzeits, clone.Fehlzeits);
        Assert.Throws<ArgumentNullException>(() => ((PzeAzeDTO)null).CloneObject());
    }

    [Fact]
    public void EnumExtentions()
    {
        // ToInt32 gives the underlying value. Lexware is third in ExportSystem, so the result is
        // 2.
        Assert.Equal(2, ExportSystem.Lexware.ToInt32());
        Assert.Equal("erster", Marked.First.GetAttribute<DescriptionAttribute>().Description);
        Assert.Null(Marked.Second.GetAttribute<DescriptionAttribute>());
    }

    /// <summary>
    /// The token is unsigned and long expired, yet ObtainSecurityToken still returns its ValidTo
    /// and its Subject, which comes from the sub claim. The helper therefore only reads the token
    /// and checks neither signature nor lifetime.
    /// </summary>
    [Fact]
    public void ObtainSecurityTokenReadsATokenWithoutValidating()
    {
        var expires = new DateTime(2020, 1, 1, 12, 0, 0, DateTimeKind.Utc);
        var token = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(claims: new[] { new Claim("sub", "admin") }, expires: expires));
        var read = token.ObtainSecurityToken();
        Assert.Equal(expires, read.ValidTo);
        Assert.Equal("admin", read.Subject);
    }
}
