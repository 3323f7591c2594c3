/*
 * Entity class whose sole property is the settable integer MandantID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Mandant
    {
        public int MandantID { get; set; }
    }
}
