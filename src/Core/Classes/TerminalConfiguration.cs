/*
 * An empty class with no members.
 */
namespace ZeiterfassungSDK.Core.Classes
{
    public class TerminalConfiguration
    {
    }
}
