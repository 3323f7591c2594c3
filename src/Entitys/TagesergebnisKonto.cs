/*
 * Entity class with the key TagesergebnisKontoID and an integer Zeit value.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class TagesergebnisKonto
    {
        public int TagesergebnisKontoID { get; set; }
        public int Zeit { get; set; }
    }
}
