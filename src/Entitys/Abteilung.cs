/*
 * Entity carrying only its int key AbteilungID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Abteilung
    {
        public int AbteilungID { get; set; }
    }
}
