/*
 * Three entry kinds: Personalzeit, Unterbrechung and Fehlzeit, with the implicit values 0, 1 and
 * 2.
 */
namespace ZeiterfassungSDK.DTOs.Timeline
{
    public enum TimelineEntryType
    {
        Personalzeit,
        Unterbrechung,
        Fehlzeit
    }
}
