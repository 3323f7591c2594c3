/*
 * Carries only a FriendlyTitle string.
 */
namespace ZeiterfassungSDK.DTOs
{
    public class FehlerhafterTagDTO
    {
        public string FriendlyTitle { get; set; }
    }
}
