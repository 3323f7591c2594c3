/*
 * Entity class carrying just the integer key MonatsumbuchungID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Monatsumbuchung
    {
        public int MonatsumbuchungID { get; set; }
    }
}
