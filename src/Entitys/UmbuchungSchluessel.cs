/*
 * Entity class with only the settable integer key UmbuchungSchluesselID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class UmbuchungSchluessel
    {
        public int UmbuchungSchluesselID { get; set; }
    }
}
