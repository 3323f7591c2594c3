/*
 * Entity carrying only its int key AusweisID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Ausweis
    {
        public int AusweisID { get; set; }
    }
}
