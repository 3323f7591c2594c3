/*
 * Entity carrying only its int key FehlzeitDateID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class FehlzeitDate
    {
        public int FehlzeitDateID { get; set; }
    }
}
