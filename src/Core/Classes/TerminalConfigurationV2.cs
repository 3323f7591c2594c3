/*
 * Holds only a Seriennummer string.
 */
namespace ZeiterfassungSDK.Core.Classes
{
    public class TerminalConfigurationV2
    {
        public string Seriennummer { get; set; }
    }
}
