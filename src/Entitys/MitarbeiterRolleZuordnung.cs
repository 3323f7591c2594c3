/*
 * Entity class carrying only the integer key MitarbeiterRolleZuordnungID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class MitarbeiterRolleZuordnung
    {
        public int MitarbeiterRolleZuordnungID { get; set; }
    }
}
