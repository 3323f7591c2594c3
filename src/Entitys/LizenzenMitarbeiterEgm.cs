/*
 * Entity class holding only the settable integer key LizenzenMitarbeiterEgmID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class LizenzenMitarbeiterEgm
    {
        public int LizenzenMitarbeiterEgmID { get; set; }
    }
}
