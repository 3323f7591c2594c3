/*
 * Entity carrying only its int key FavoritID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Favorit
    {
        public int FavoritID { get; set; }
    }
}
