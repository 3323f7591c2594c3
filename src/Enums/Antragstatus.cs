/*
 * Three states numbered 0 to 2, so Angetragen is the default.
 */
namespace ZeiterfassungSDK.Enums
{
    public enum Antragstatus
    {
        Angetragen,
        Genehmigt,
        Abgelehnt
    }
}
