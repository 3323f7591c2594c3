/*
 * Entity carrying only its int key FehlzeitenSchluesselKategorieID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class FehlzeitenSchluesselKategorie
    {
        public int FehlzeitenSchluesselKategorieID { get; set; }
    }
}
