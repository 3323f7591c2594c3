/*
 * Three targets numbered 0 to 2, so Lexware converts to 2.
 */
namespace ZeiterfassungSDK.Enums
{
    public enum ExportSystem
    {
        DatevLodas,
        DatevLuG,
        Lexware
    }
}
