/*
 * Entity class whose single member is the settable integer key FeiertagID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Feiertag
    {
        public int FeiertagID { get; set; }
    }
}
