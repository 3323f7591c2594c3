/*
 * Entity class whose one member is the integer key KonfigurationOptionKategorieID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class KonfigurationOptionKategorie
    {
        public int KonfigurationOptionKategorieID { get; set; }
    }
}
