/*
 * Model class carrying only an integer RefreshTokenID property.
 */
namespace ZeiterfassungSDK.Models
{
    public class RefreshToken
    {
        public int RefreshTokenID { get; set; }
    }
}
