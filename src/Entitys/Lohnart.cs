/*
 * Entity class whose single member is the integer identifier LohnartID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Lohnart
    {
        public int LohnartID { get; set; }
    }
}
