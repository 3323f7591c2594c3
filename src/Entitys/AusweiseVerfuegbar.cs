/*
 * Entity carrying only its int key AusweiseVerfuegbarID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class AusweiseVerfuegbar
    {
        public int AusweiseVerfuegbarID { get; set; }
    }
}
