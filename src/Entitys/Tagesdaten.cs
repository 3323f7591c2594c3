/*
 * Entity class with a single integer identifier, TagesdatenID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Tagesdaten
    {
        public int TagesdatenID { get; set; }
    }
}
