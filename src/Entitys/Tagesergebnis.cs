/*
 * Entity class whose sole property is the integer key TagesergebnisID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Tagesergebnis
    {
        public int TagesergebnisID { get; set; }
    }
}
