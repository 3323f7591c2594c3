/*
 * Model class with no members, so its instances carry no data.
 */
namespace ZeiterfassungSDK.Models
{
    public class MitarbeiterAbteilungCheck
    {
    }
}
