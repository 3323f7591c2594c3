/*
 * Builds leave requests for the signed-in employee and submits or withdraws them through
 * UrlaubsantragService. Each GenerateUrlaubsantrag overload turns every given date into an
 * UrlaubEintrag carrying the absence key and the session's employee ID, then sends a single
 * UrlaubsantragRequest with the note. The second overload also sets a half-day flag on each entry.
 * A request can be deleted only while its status is still Angetragen.
 */
using ZeiterfassungSDK.DependencyInjection.Modules.Terminal;
using ZeiterfassungSDK.DTOs.Urlaubsantrags;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Models;
using ZeiterfassungSDK.RequestObjects;

namespace ZeiterfassungSDK.DependencyInjection.Logic;

public class UrlaubsAntragLogic
{
    public UrlaubsAntragLogic(UrlaubsantragService urlaubsantrag, AuthenticationStateService stateService)
    {
        _urlaubsantragService = urlaubsantrag ?? throw new ArgumentNullException(nameof(urlaubsantrag));
        _stateService = stateService ?? throw new ArgumentNullException(nameof(stateService));
    }

    /// <summary>
    /// Returns false without a request when the absence key or the session is missing. An empty
    /// date list still sends a request with no entries.
    /// </summary>
    public async Task<bool> GenerateUrlaubsantrag(List<DateTime> dateTimes, FehlzeitenSchluessel fehlzeiten,
        String notiz)
    {
        if (fehlzeiten is null)
        {
            return false;
        }
        if (_stateService?.Session is null)
        {
            return false;
        }

        var urlaubs = new UrlaubsantragRequest
        {
            Notiz = notiz,
            UrlaubEintrags = dateTimes.Select(x => new UrlaubEintrag
            {
                Datum = x,
                FehlzeitenSchluesselID = fehlzeiten.FehlzeitenSchluesselID,
                MitarbeiterID = _stateService.Session!.MitarbeiterID
            }).ToList()
        };

        return await _urlaubsantragService.Antrag(urlaubs);
    }

    /// <summary>
    /// Unlike the first overload, a null absence key is allowed here, and the entries then carry a
    /// null key.
    /// </summary>
    public async Task<bool> GenerateUrlaubsantrag(List<UrlaubsAntragsDayEntry> dateTimes,
        FehlzeitenSchluessel fehlzeiten, String notiz)
    {
        if (_stateService?.Session is null)
        {
            return false;
        }

        var urlaubs = new UrlaubsantragRequest
        {
            Notiz = notiz,
            UrlaubEintrags = dateTimes.Select(x => new UrlaubEintrag
            {
                Datum = x.Date,
                FehlzeitenSchluesselID = fehlzeiten?.FehlzeitenSchluesselID,
                MitarbeiterID = _stateService.Session!.MitarbeiterID,
                Halbtags = x.HalberTag
            }).ToList()
        };
        return await _urlaubsantragService.Antrag(urlaubs);
    }

    public async Task<bool> DeleteUrlaubsantrag(Urlaubsantrag urlaubsantrag)
    {
        if (_stateService.Session is null)
        {
            return false;
        }
        if (urlaubsantrag is null)
        {
            return false;
        }

        // Any status other than Angetragen returns false without contacting the service.
        if (urlaubsantrag.Antragstatus != Antragstatus.Angetragen)
        {
            return false;
        }
        return await _urlaubsantragService.DeleteUrlaubsantragAsync(urlaubsantrag.UrlaubsantragID);
    }

    private readonly UrlaubsantragService _urlaubsantragService;
    private readonly AuthenticationStateService _stateService;
}
