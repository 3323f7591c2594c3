/*
 * Entity carrying only its int key FehlzeitenRegelID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class FehlzeitenRegel
    {
        public int FehlzeitenRegelID { get; set; }
    }
}
