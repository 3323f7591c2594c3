/*
 * Coordinates an employee's working-time periods between callers and PersonalzeitService, keeping
 * the running period in the shared CacheLogic. The constructor starts CheckPersonalzeitStatus,
 * which loads IsActive and ActivePze from the server. Start and Stop open or close the period and
 * update that same cache, and CurrentOffenePzeDauer reads from it. The create and modify calls
 * fill in the session's employee ID and the configured device ID before forwarding.
 * GetKWGroupablePersonalzeitDays builds a gap-free day list grouped by ISO week, and along the way
 * fills the cache's weekly sums and today's total.
 */
using System.Globalization;
using ZeiterfassungSDK.DependencyInjection.Conf;
using ZeiterfassungSDK.DependencyInjection.Modules.Terminal;
using ZeiterfassungSDK.DependencyInjection.Modules.Fehlzeits;
using ZeiterfassungSDK.DependencyInjection.Modules.User;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Models;

namespace ZeiterfassungSDK.DependencyInjection.Logic;

public class PersonalzeitLogic
{
    public PersonalzeitLogic(FehlzeitService fehlzeitService, BaseUriConfiguration uriConfiguration, CacheLogic cacheLogic, BuchungsgrundService buchungsgrundService, PersonalzeitService personalzeitService, MitarbeiterService mitarbeiterService, AuthenticationStateService authenticationStateService)
    {
        _personalzeitService = personalzeitService ?? throw new ArgumentNullException(nameof(personalzeitService));
        _mitarbeiterService = mitarbeiterService ?? throw new ArgumentNullException(nameof(mitarbeiterService));
        _authenticationStateService = authenticationStateService ?? throw new ArgumentNullException(nameof(authenticationStateService));
        _buchungsgrundService = buchungsgrundService ?? throw new ArgumentException(nameof(buchungsgrundService));
        _cacheLogic = cacheLogic ?? throw new ArgumentNullException(nameof(cacheLogic));
        _baseuriconfig = uriConfiguration ?? throw new ArgumentNullException(nameof(uriConfiguration));
        _fehlzeitService = fehlzeitService ?? throw new ArgumentNullException(nameof(fehlzeitService));

        // Fire-and-forget: the constructor returns before the status check finishes, so IsActive
        // may still hold its previous value for a moment.
        Intitialize();
    }

    /// <summary>
    /// Counts the time since the cached period started, measured against the local clock; it only
    /// counts while IsActive is exactly true, and null or false give zero.
    /// </summary>
    public TimeSpan CurrentOffenePzeDauer
    {
        get
        {
            if (_cacheLogic.IsActive == true)
            {
                return DateTime.Now - _cacheLogic.ActivePze!.Start;
            }

            return TimeSpan.Zero;
        }
    }

    /// <summary>
    /// Holds the value set by the last GetKWGroupablePersonalzeitDays run; it stays zero until that
    /// method has seen entries for today.
    /// </summary>
    public TimeSpan DailyTotalPZEDauer
    {
        get { return _dailytotalZeit; }
    }

    public async void Intitialize()
    {
        await CheckPersonalzeitStatus();
    }

    /// <summary>
    /// Does nothing when no one is signed in or a period is already cached as running, so a second
    /// tap cannot open a second period.
    /// </summary>
    public async Task Start(Buchungsgrund? buchungsgrund = null, DateTime? startUm = null, string? bemerkung = null)
    {
        if (!_authenticationStateService.IsAuthenticated) return;
        if (_cacheLogic.ActivePze is not null) return;

        var pzecreate = new Personalzeit
        {
            MitarbeiterID = _authenticationStateService.Session!.MitarbeiterID,
            Start = startUm ?? DateTime.Now,
            BuchungsgrundID = buchungsgrund?.BuchungsgrundID,
            DeviceID = _baseuriconfig.Device.ToInt32(),
            Bemerkung = bemerkung
        };
        // A caller-supplied start time is logged as a manual start, and the default current time
        // as a normal start.
        var function =
            startUm is null ? PersonalzeitVerlaufEintragFunktion.Start : PersonalzeitVerlaufEintragFunktion.StartManuel;

        Personalzeit? pze = await _personalzeitService.Create(pzecreate, function);
        
        // Marks the state as running only when the service returned the created period.
        _cacheLogic.IsActive = pze is not null;
        _cacheLogic.ActivePze = pze;
    }

    public async Task Stop(Buchungsgrund? buchungsgrund = null, DateTime? date = null)
    {
        // The flag is cleared before any check, so IsActive reads false even when the method then
        // returns early.
        _cacheLogic.IsActive = false;
        if (!_authenticationStateService.IsAuthenticated) return;
        // The open period comes from the server rather than the cache, so a stop still works when
        // the cache is stale; with none open, nothing is sent.
        var activepze = await _personalzeitService.GetOffenDTOAsync();
        if (activepze == null) return;
        var funk = date is null ? PersonalzeitVerlaufEintragFunktion.Ende : PersonalzeitVerlaufEintragFunktion.EndeManuel;
        
        var modify = (await _personalzeitService.GetOffenDTOAsync())!;
        // Without an explicit date the end is the current local time, and the history entry
        // becomes Ende instead of EndeManuel.
        modify.Personalzeit.Ende = date is null ? DateTime.Now : date;
        if (buchungsgrund != null)
        {
            modify.Personalzeit.BuchungsgrundID = buchungsgrund.BuchungsgrundID;
        }
        
        await _personalzeitService.Modify(modify.Personalzeit, funk);
        // The cached period is cleared once Modify has been awaited, whatever Modify returned.
        _cacheLogic.ActivePze = null;
    }

    /// <summary>
    /// Gives three cache states: true with the open period, false when the query succeeded but
    /// nothing is open, and null with no period when the query failed.
    /// </summary>
    public async Task<(Personalzeit? pze, bool state)> CheckPersonalzeitStatus()
    {
        var result = await _personalzeitService.GetOffenDTOAsyncV2();

        if (result.suc)
        {
            _cacheLogic.IsActive = result.dto is not null;
            _cacheLogic.ActivePze = result.dto?.Personalzeit;
        }
        else
        {
            _cacheLogic.IsActive = null;
            _cacheLogic.ActivePze = null;
        }

        return (result.dto?.Personalzeit, result.suc);
    }

    public async Task<List<PZEMobileOverview>?> GetPersonalzeitsAsync(DateTime? date = null)
    {
        // Defaults to the current day.
        date ??= DateTime.Now;
        return await _personalzeitService.GetAllByDate(date.Value);
    }

    /// <summary>
    /// When no one is signed in, an empty Personalzeit is returned instead of calling the service.
    /// Otherwise any MitarbeiterID or DeviceID already set on the argument is overwritten.
    /// </summary>
    public async Task<Personalzeit> CreatePersonalzeit(Personalzeit personalzeit)
    {
        if (!_authenticationStateService.IsAuthenticated)
            return new Personalzeit();

        personalzeit.MitarbeiterID = _authenticationStateService.Session!.MitarbeiterID;
        personalzeit.DeviceID = _baseuriconfig.Device.ToInt32();
        return await _personalzeitService.Create(personalzeit, PersonalzeitVerlaufEintragFunktion.Manuell);
    }

    public async Task<Personalzeit> ModifyPersonalzeit(Personalzeit personalzeit)
    {
        if (!_authenticationStateService.IsAuthenticated)
            return new Personalzeit();

        personalzeit.MitarbeiterID = _authenticationStateService.Session!.MitarbeiterID;
        personalzeit.DeviceID = _baseuriconfig.Device.ToInt32();
        return await _personalzeitService.ModifyAsync(personalzeit, personalzeit.PersonalzeitID);
    }

    /// <summary>
    /// Deletes every entry of the session employee for today, one awaited call at a time. Session
    /// is dereferenced without an authentication check, so a signed-in session is a precondition.
    /// </summary>
    public async Task ResetPZE()
    {
        List<Personalzeit> result =
            await _personalzeitService.GetAllForMitarbeiterByDatum(_authenticationStateService.Session!.MitarbeiterID,
                DateTime.Now);

        foreach (Personalzeit pze in result)
        {
            await _personalzeitService.DeleteAsync(pze, pze.PersonalzeitID);
        }
    }

    /// <summary>
    /// A null argument gives false; otherwise the service's delete result is passed through.
    /// </summary>
    public async Task<bool> RemovePersonalzeit(Personalzeit pze)
    {
        if (pze is null)
            return false;

        return await _personalzeitService.DeleteAsync(pze, pze.PersonalzeitID);
    }


    /// <summary>
    /// Both per-call outputs are reset first, so the weekly sums and today's total reflect only
    /// this run. Absences are loaded for the last 70 days only.
    /// </summary>
    public async Task<List<KWgroupableDayDTO>?> GetKWGroupablePersonalzeitDays()
    {
        _cacheLogic.WeeklyPZEsum.Clear();
        _dailytotalZeit = TimeSpan.Zero;
        List<Personalzeit>? data = await _personalzeitService.GetAllByMitarbeiterAsync();
        List<Fehlzeit> fzlist = await _fehlzeitService.GetFehlzeiten(DateTime.Now.AddDays(-70), DateTime.Now);
        if (data is null) return null;
        List<KWgroupableDayDTO> finale = new();
        List<DateTime> days = new();
        List<DateTime> allDays = new();

        //collect all unique days
        foreach (Personalzeit personalzeit in data)
        {
            // An entry counts on its GewertetDatum when set, otherwise on its start date.
            days.Add(personalzeit.GewertetDatum is not null ? personalzeit.GewertetDatum.Value.Date : personalzeit.Start.Date);
        }

        days = days.Distinct().OrderBy(x => x).ToList();

        //generate a range of days
        for (DateTime date = days.FirstOrDefault(); days.Count > 0 && date <= days.LastOrDefault(); date = date.AddDays(1))
        {
            allDays.Add(date);
        }


        foreach (DateTime day in allDays)
        {
            // Absences are matched by calendar date; a null absence list leads to an empty list on
            // the DTO.
            List<Fehlzeit> dayFehlzeiten =
                fzlist?.Where(x => x.Datum.Date == day.Date).ToList();

            // ISO 8601 weeks, as de-DE counts them, whatever the device locale; the key takes the
            // week's own year, so the days around New Year stay in one week.
            int calendarweek = ISOWeek.GetWeekOfYear(day);

            // A gap day gets an empty entry with zero hours. Its GroupKey is, for example,
            // 2024-12-30, which is ISO year 2025 week 1: (2025 + 10000) * 100 + 1 = 1202501.
            if (!days.Contains(day.Date))
            {
                finale.Add(new KWgroupableDayDTO()
                {
                    Date = day.Date,
                    DailyPersonalzeits = new List<Personalzeit>(),
                    DailyFehlzeits = dayFehlzeiten ?? new List<Fehlzeit>(),
                    GroupKey = ((ISOWeek.GetYear(day) + 10000) * 100) +
                               calendarweek,
                    ArbeitszeitDaily = default,
                    FirstDailyStartGewertet = default,
                    LastDailyEndeGwertet = default,
                    ID = (DateTime.Now - day).TotalHours
                });
            }
            else
            {
                List<Personalzeit> collection =
                    data.Where(x => x.GewertetDatum is not null
                        ? x.GewertetDatum.Value.Date == day.Date
                        : x.Start.Date == day.Date).ToList();
                // The entries are sorted by start, so collection[0] gives the day's first start
                // and Last() the latest-starting entry's end.
                collection.Sort((x, y) => x.Start.CompareTo(y.Start));

                // Only entries with both a rated start and a rated end count. Example: 08:00–12:00
                // and 12:30–16:00 give 240 + 210 = 450 minutes, that is 7:30.
                TimeSpan dailyHours =
                    TimeSpan.FromMinutes(collection
                        .Sum(x => (x.GewertetStart.HasValue && x.GewertetEnde.HasValue
                            ? x.GewertetEnde.Value - x.GewertetStart.Value
                            : TimeSpan.Zero).TotalMinutes));
                if (day.Date == DateTime.Now.Date)
                    _dailytotalZeit = dailyHours;
                // collection[0] falls on this day, so this yields the same key formula as for gap
                // days.
                int calwk = ((ISOWeek.GetYear(collection[0].GewertetDatum is null
                    ? collection[0].Start
                    : collection[0].GewertetDatum!.Value) + 10000) * 100) + calendarweek;

                // If Add throws, for instance because the week key is already present, the day's
                // hours are added to the existing entry instead; a second failure is silently
                // ignored.
                try
                {
                    _cacheLogic.WeeklyPZEsum.Add(calwk, dailyHours);
                }
                catch
                {
                    try
                    {
                        _cacheLogic.WeeklyPZEsum[calwk] += dailyHours;
                    }
                    catch
                    {
                    }
                }

                finale.Add(new KWgroupableDayDTO
                {
                    Date = day.Date,
                    DailyPersonalzeits = collection,
                    DailyFehlzeits = dayFehlzeiten ?? new List<Fehlzeit>(),
                    GroupKey = calwk,
                    ArbeitszeitDaily = dailyHours,
                    FirstDailyStartGewertet = collection[0].GewertetStart ?? collection[0].Start,
                    LastDailyEndeGwertet = collection.Last().GewertetEnde,
                    ID = (DateTime.Now - day).TotalHours
                });
            }
        }

        return finale;
    }

    private readonly PersonalzeitService _personalzeitService;
    private readonly MitarbeiterService _mitarbeiterService;
    private readonly AuthenticationStateService _authenticationStateService;
    private readonly BuchungsgrundService _buchungsgrundService;
    private readonly CacheLogic _cacheLogic;
    private readonly BaseUriConfiguration _baseuriconfig;
    private readonly FehlzeitService _fehlzeitService;
    /// <summary>
    /// Written only by GetKWGroupablePersonalzeitDays and exposed through DailyTotalPZEDauer.
    /// </summary>
    private TimeSpan _dailytotalZeit;
}
