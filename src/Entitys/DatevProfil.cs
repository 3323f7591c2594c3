/*
 * Entity carrying only its int key DatevProfilID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class DatevProfil
    {
        public int DatevProfilID { get; set; }
    }
}
