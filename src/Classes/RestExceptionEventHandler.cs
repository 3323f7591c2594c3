/*
 * A callback that receives a RestExceptionEventArgs and returns nothing.
 */
namespace ZeiterfassungSDK.Classes
{
    public delegate void RestExceptionEventHandler(RestExceptionEventArgs e);
}
