/*
 * The single member Unbekannt has value zero, which is also the default.
 */
namespace ZeiterfassungSDK.Enums
{
    public enum PersonalzeitErrors
    {
        Unbekannt
    }
}
