/*
 * Entity carrying only its int key FehlzeitenSchluesselVorlageID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class FehlzeitenSchluesselVorlage
    {
        public int FehlzeitenSchluesselVorlageID { get; set; }
    }
}
