/*
 * Entity class holding only a settable integer identifier, LizenzID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Lizenz
    {
        public int LizenzID { get; set; }
    }
}
