/*
 * Reads the signed-in user's daily totals from StartService.GetUserInfo and turns a missing result
 * into zero.
 */
using ZeiterfassungSDK.DependencyInjection.Modules.User;
using ZeiterfassungSDK.DTOs.Blazor;

namespace ZeiterfassungSDK.DependencyInjection.Logic;

public class StartLogic
{
    public StartLogic(StartService startService)
    {
        _startService = startService;
    }

    /// <summary>
    /// Each method makes its own GetUserInfo request, so calling both results in two round trips.
    /// </summary>
    public async Task<TimeSpan> GetTotalDailyPZE()
    {
        UserInfoDTO? result = await _startService.GetUserInfo();
        return result?.GesammtStempelZeit ?? TimeSpan.Zero;
    }
    
    public async Task<TimeSpan> GetTotalUnterbrechungszeit()
    {
        UserInfoDTO? result = await _startService.GetUserInfo();
        if (result == null)
        {
            return TimeSpan.Zero;
        }
        // The value is treated as a minute count; for example, 45 becomes 00:45:00.
        return TimeSpan.FromMinutes(result.GesammtUnterbrechungszeit);
    }

    private readonly StartService _startService;
}
