/*
 * Entity class with a single settable integer key named LizenzLogID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class LizenzLog
    {
        public int LizenzLogID { get; set; }
    }
}
