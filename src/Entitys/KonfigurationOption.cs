/*
 * Entity class carrying just the settable integer key KonfigurationOptionID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class KonfigurationOption
    {
        public int KonfigurationOptionID { get; set; }
    }
}
