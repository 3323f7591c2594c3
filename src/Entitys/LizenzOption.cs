/*
 * Entity class carrying only its integer identifier, LizenzOptionID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class LizenzOption
    {
        public int LizenzOptionID { get; set; }
    }
}
