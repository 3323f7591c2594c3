/*
 * Entity carrying only its int key ApiMitarbeiterKontoID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class ApiMitarbeiterKonto
    {
        public int ApiMitarbeiterKontoID { get; set; }
    }
}
