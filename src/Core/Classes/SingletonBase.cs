using System;

namespace ZeiterfassungSDK.Core.Classes
{
    /// <summary>
    /// One shared instance of T, created on first use.
    /// </summary>
    public class SingletonBase<T> where T : class, new()
    {
        private static readonly Lazy<T> instance = new Lazy<T>(() => new T());

        public static T Instance => instance.Value;

        /// <summary>
        /// Milliseconds between two looks at a queued request.
        /// </summary>
        protected static int loopDelay = 20;
    }
}
