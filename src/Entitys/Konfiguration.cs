/*
 * Entity class with only an integer identifier, KonfigurationID, get and set.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Konfiguration
    {
        public int KonfigurationID { get; set; }
    }
}
