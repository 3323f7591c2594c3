/*
 * Empty model class that declares no properties.
 */
namespace ZeiterfassungSDK.Models
{
    public class NotificationUrlaubsantrag
    {
    }
}
