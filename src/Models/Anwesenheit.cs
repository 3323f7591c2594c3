/*
 * Model class with no members, so its instances hold nothing.
 */
namespace ZeiterfassungSDK.Models
{
    public class Anwesenheit
    {
    }
}
