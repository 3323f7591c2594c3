/*
 * Entity carrying only its int key AuftragID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Auftrag
    {
        public int AuftragID { get; set; }
    }
}
