/*
 * Entity class with just the integer identifier LohnartDatevLodasID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class LohnartDatevLodas
    {
        public int LohnartDatevLodasID { get; set; }
    }
}
