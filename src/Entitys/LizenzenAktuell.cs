/*
 * Entity class whose sole property is the integer key LizenzenAktuellID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class LizenzenAktuell
    {
        public int LizenzenAktuellID { get; set; }
    }
}
