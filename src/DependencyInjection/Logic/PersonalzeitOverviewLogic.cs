/*
 * Serves weekly overviews from PersonalzeitService through an IMemoryCache keyed by week number
 * and year, and offers static helpers for Monday and week-number arithmetic. GetOverview returns a
 * cached entry unless force is set. Otherwise it fetches the overview, stores any non-null result
 * and returns it. The current week's entry expires after 10 minutes, other weeks after 20.
 */
using System.Globalization;
using Microsoft.Extensions.Caching.Memory;
using ZeiterfassungSDK.DependencyInjection.Modules.User;
using ZeiterfassungSDK.DTOs.Personalzeituebersicht;

namespace ZeiterfassungSDK.DependencyInjection.Logic;

public class PersonalzeitOverviewLogic
{
    public PersonalzeitOverviewLogic(PersonalzeitService personalzeitService, IMemoryCache memoryCache)
    {
        _personalzeitService = personalzeitService ?? throw new ArgumentNullException(nameof(personalzeitService));
        _cache = memoryCache ?? throw new ArgumentNullException(nameof(memoryCache));
    }

    public async Task<WeekOverviewDto?> GetOverview(int kw,int year,bool force = false, CancellationToken token = new CancellationToken())
    {
        // Example key: week 5 of 2025 gives "Data_5_2025".
        var key = $"Data_{kw}_{year}";
        
        if (_cache.TryGetValue(key, out WeekOverviewDto? result))
        {
            if (!force)
                return result;
        }
        
        WeekOverviewDto? request = await _personalzeitService.GetPersonalzeitOverview(kw,year,token);

        // The check comes before caching, so a cancelled call throws and stores nothing.
        token.ThrowIfCancellationRequested();

        // Null results are not cached, so the next call asks the server again.
        if (request is null)
            return null;
        
        CacheData(request, key);

        return request;
    }

    private void CacheData(WeekOverviewDto? data, string key)
    {
        // The entry's FirstDayOfWeek is compared with this week's Monday to pick the shorter
        // lifetime.
        var cacheExpirationOptions = new MemoryCacheEntryOptions
        {
            AbsoluteExpirationRelativeToNow = data?.FirstDayOfWeek?.Date == GetMondayOfCurrentWeek().Date
                ? _todaycacheExpiration
                : _cacheExpiration
        };

        _cache.Set(key, data, cacheExpirationOptions);
    }
    
    private DateTime GetMondayOfCurrentWeek()
    {
        return GetMondayOfCurrentWeek(DateTime.Now);
    }
    
    public static DateTime GetMondayOfCurrentWeek(DateTime currentDate)
    {
        // Shifts DayOfWeek so that Monday is 0. Example: Wednesday gives 3 − 1 = 2, and the date
        // moves back two days; Sunday gives −1, which becomes 6. The time of day is kept.
        int currentDayOfWeek = (int)currentDate.DayOfWeek - 1;

        if (currentDayOfWeek < 0)
        {
            // Sunday counts as the last day of the week that started on the previous Monday
            currentDayOfWeek += 7;
        }

        int daysToSubtract = -currentDayOfWeek;

        DateTime mondayOfCurrentWeek = currentDate.AddDays(daysToSubtract);
        return mondayOfCurrentWeek;
    }
    
    /// <summary>
    /// The week rule and first weekday come from CurrentCulture, so the result depends on the
    /// device locale.
    /// </summary>
    public static int GetCultureWeekNumber(DateTime date)
    {
        CultureInfo ci  = CultureInfo.CurrentCulture;

        Calendar cal = ci.Calendar;
        CalendarWeekRule weekrule = ci.DateTimeFormat.CalendarWeekRule;
        DayOfWeek firstdayofweek =ci.DateTimeFormat.FirstDayOfWeek;
        return cal.GetWeekOfYear(date, weekrule, firstdayofweek);
    }
    
    public static DateTime GetMondayOfWeek(int year, int weekOfYear)
    {
        if (year < 1)
            throw new ArgumentOutOfRangeException(nameof(year), "Year must be greater than 0.");
        if (weekOfYear < 1 || weekOfYear > 53)
            throw new ArgumentOutOfRangeException(nameof(weekOfYear), "Week of year must be between 1 and 53.");

        DateTime startOfYear = new DateTime(year, 1, 1);
        // Week 1 is the week that contains the year's first Thursday, and its Monday lies three
        // days earlier. Example: 2025-01-01 is a Wednesday, so (4 − 3 + 7) % 7 = 1, giving
        // Thursday 2025-01-02 and Monday 2024-12-30.
        int daysUntilThursday = ((int)DayOfWeek.Thursday - (int)startOfYear.DayOfWeek + 7) % 7;
        DateTime firstThursday = startOfYear.AddDays(daysUntilThursday);

        // Week 53 is accepted in 52-week years too. In 2025 it yields 2025-12-29, the Monday of
        // 2026's week 1.
        DateTime mondayOfTargetWeek = firstThursday.AddDays(-3).AddDays((weekOfYear - 1) * 7);

        return mondayOfTargetWeek;
    }
    
    private readonly IMemoryCache _cache;
    private readonly TimeSpan _cacheExpiration = TimeSpan.FromMinutes(20);
    private readonly TimeSpan _todaycacheExpiration = TimeSpan.FromMinutes(10);
    private readonly PersonalzeitService _personalzeitService;
}
