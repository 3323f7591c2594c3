/*
 * Three values numbered from zero: Deutschland 0, Oesterreich 1, Schweiz 2.
 */
namespace ZeiterfassungSDK.Enums.Localization
{
    public enum Land
    {
        Deutschland,
        Oesterreich,
        Schweiz
    }
}
