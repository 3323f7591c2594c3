/*
 * Entity carrying only its int key AuftragTagID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class AuftragTag
    {
        public int AuftragTagID { get; set; }
    }
}
