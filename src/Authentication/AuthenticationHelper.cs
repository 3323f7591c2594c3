using System;
using System.Threading.Tasks;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;

namespace ZeiterfassungSDK.Authentication
{
    /// <summary>
    /// Holds the sign-in of the static stack and asks the app for a new one.
    /// </summary>
    public class AuthenticationHelper : SingletonBase<AuthenticationHelper>
    {
        public static AuthenticateResponse JWTToken { get; set; }

        /// <summary>
        /// Raised when the held sign-in can no longer be used; the app shows its sign-in.
        /// </summary>
        public event EventHandler AuthenticationMaskRequested;

        public Task RaiseAuthenticationMask()
        {
            AuthenticationMaskRequested?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }
    }
}
