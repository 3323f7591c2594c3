using System;
using ZeiterfassungSDK.Extentions;

namespace ZeiterfassungSDK.Authentication
{
    public static class LoginHelper
    {
        /// <summary>
        /// True while the held JWT has not expired.
        /// </summary>
        public static bool IsRefreshTokenValidByDate()
        {
            var token = AuthenticationHelper.JWTToken?.JwtToken;
            if (string.IsNullOrEmpty(token))
                return false;
            return token.ObtainSecurityToken().ValidTo > DateTime.UtcNow;
        }
    }
}
