/*
 * Entity with an int key and a Beschreibung text.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class FehlzeitenSchluessel
    {
        public int FehlzeitenSchluesselID { get; set; }
        public string Beschreibung { get; set; }
    }
}
