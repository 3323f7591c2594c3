/*
 * Empty model class that declares no members and carries no data.
 */
namespace ZeiterfassungSDK.Models
{
    public class AZEMobileOverview
    {
    }
}
