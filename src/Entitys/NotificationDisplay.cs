/*
 * Entity class holding only the settable integer NotificationDisplayID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class NotificationDisplay
    {
        public int NotificationDisplayID { get; set; }
    }
}
