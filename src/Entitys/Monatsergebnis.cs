/*
 * Entity class with only a settable integer identifier, MonatsergebnisID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Monatsergebnis
    {
        public int MonatsergebnisID { get; set; }
    }
}
