/*
 * Entity class holding one settable integer property, its identifier KalenderID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Kalender
    {
        public int KalenderID { get; set; }
    }
}
