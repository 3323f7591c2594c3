/*
 * Entity class carrying only a settable integer key, LohnartDatevID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class LohnartDatev
    {
        public int LohnartDatevID { get; set; }
    }
}
