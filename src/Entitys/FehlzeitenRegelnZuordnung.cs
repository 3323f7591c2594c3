/*
 * Entity carrying only its int key FehlzeitenRegelnZuordnungID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class FehlzeitenRegelnZuordnung
    {
        public int FehlzeitenRegelnZuordnungID { get; set; }
    }
}
