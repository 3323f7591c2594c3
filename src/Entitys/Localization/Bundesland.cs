/*
 * Entity class in the Localization namespace with only an integer BundeslandID.
 */
namespace ZeiterfassungSDK.Entitys.Localization
{
    public class Bundesland
    {
        public int BundeslandID { get; set; }
    }
}
