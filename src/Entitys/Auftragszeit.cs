/*
 * Entity carrying only its int key AuftragszeitID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Auftragszeit
    {
        public int AuftragszeitID { get; set; }
    }
}
