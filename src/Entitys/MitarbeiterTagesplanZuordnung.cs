/*
 * Entity class holding just the integer identifier MitarbeiterTagesplanZuordnungID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class MitarbeiterTagesplanZuordnung
    {
        public int MitarbeiterTagesplanZuordnungID { get; set; }
    }
}
