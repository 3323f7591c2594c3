/*
 * Model class declaring no members, so it holds nothing.
 */
namespace ZeiterfassungSDK.Models
{
    public class PZEMobileOverview
    {
    }
}
