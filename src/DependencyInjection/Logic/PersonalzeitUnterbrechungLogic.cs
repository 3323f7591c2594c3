/*
 * Books a break on the running working-time period by handing the call to
 * PersonalzeitUnterbrechungService.AutoPause and returning its result.
 */
using ZeiterfassungSDK.DependencyInjection.Modules.Terminal;
using ZeiterfassungSDK.DependencyInjection.Modules.User;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DependencyInjection.Logic;

public class PersonalzeitUnterbrechungLogic
{
    public PersonalzeitUnterbrechungLogic(AuthenticationStateService authenticationStateService, PersonalzeitUnterbrechungService personalzeitUnterbrechungService)
    {
        _authenticationStateService = authenticationStateService??throw new ArgumentNullException(nameof(authenticationStateService));
        _personalzeitUnterbrechungService = personalzeitUnterbrechungService??throw new ArgumentNullException(nameof(personalzeitUnterbrechungService));
    }

    /// <summary>
    /// Passes on whatever AutoPause returns, including null, and makes no authentication check of
    /// its own.
    /// </summary>
    public async Task<PersonalzeitUnterbrechung?> PZEUnterbrechungBuchen()
    {
        return await _personalzeitUnterbrechungService.AutoPause();
    }
    
    private readonly AuthenticationStateService _authenticationStateService;
    private readonly PersonalzeitUnterbrechungService _personalzeitUnterbrechungService;
}
