/*
 * Entity class whose single member is the settable integer RolleID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Rolle
    {
        public int RolleID { get; set; }
    }
}
