/*
 * Settings model that declares no members, so it holds no values.
 */
namespace ZeiterfassungSDK.Models
{
    public class KonfigurationExportDatevSettings
    {
    }
}
