/*
 * Entity class holding just the integer key TagesplanParameterID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class TagesplanParameter
    {
        public int TagesplanParameterID { get; set; }
    }
}
