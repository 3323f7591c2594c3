/*
 * Entity class whose single member is the integer key MonatsabschlussID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Monatsabschluss
    {
        public int MonatsabschlussID { get; set; }
    }
}
