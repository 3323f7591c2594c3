/*
 * Entity class with a single settable integer identifier, MitarbeiterID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Mitarbeiter
    {
        public int MitarbeiterID { get; set; }
    }
}
