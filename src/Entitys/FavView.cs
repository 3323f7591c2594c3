/*
 * Entity carrying only its int key FavViewID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class FavView
    {
        public int FavViewID { get; set; }
    }
}
