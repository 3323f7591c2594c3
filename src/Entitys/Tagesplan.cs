/*
 * Entity class carrying only the settable integer identifier TagesplanID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Tagesplan
    {
        public int TagesplanID { get; set; }
    }
}
