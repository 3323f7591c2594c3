/*
 * Five values numbered 0 to 4 in declared order, Start first.
 */
namespace ZeiterfassungSDK.Enums
{
    public enum PersonalzeitVerlaufEintragFunktion
    {
        Start,
        Ende,
        StartManuel,
        EndeManuel,
        Manuell
    }
}
