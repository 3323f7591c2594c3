/*
 * Entity class holding just the settable integer identifier PausenTypID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class PausenTyp
    {
        public int PausenTypID { get; set; }
    }
}
