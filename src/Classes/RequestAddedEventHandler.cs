/*
 * A callback type with no arguments and no result.
 */
namespace ZeiterfassungSDK.Classes
{
    public delegate void RequestAddedEventHandler();
}
