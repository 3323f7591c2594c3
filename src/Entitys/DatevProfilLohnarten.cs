/*
 * Entity carrying only its int key DatevProfilLohnartenID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class DatevProfilLohnarten
    {
        public int DatevProfilLohnartenID { get; set; }
    }
}
