/*
 * Entity class whose sole property is the integer key NotificationEntryID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class NotificationEntry
    {
        public int NotificationEntryID { get; set; }
    }
}
