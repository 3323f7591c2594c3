namespace ZeiterfassungSDK.Enums
{
    /// <summary>
    /// The kind of client that books; its number is sent as DeviceID.
    /// </summary>
    public enum DeviceType
    {
        Web = 1,
        App = 2,
        Terminal = 3
    }
}
