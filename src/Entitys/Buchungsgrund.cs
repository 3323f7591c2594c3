/*
 * Entity carrying only its int key BuchungsgrundID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Buchungsgrund
    {
        public int BuchungsgrundID { get; set; }
    }
}
