/*
 * Parses a JWT string into a JwtSecurityToken with ReadJwtToken, which decodes the header and
 * payload without checking the signature.
 */
using System.IdentityModel.Tokens.Jwt;

namespace ZeiterfassungSDK.Extentions
{
    public static class JWTExtention
    {
        public static JwtSecurityToken ObtainSecurityToken(this string jwttoken)
        {
            var handler = new JwtSecurityTokenHandler();
            return handler.ReadJwtToken(jwttoken);
        }
    }
}
