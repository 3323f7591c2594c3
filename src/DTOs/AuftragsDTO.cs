/*
 * An empty class with no properties; Newtonsoft serializes it as {}.
 */
namespace ZeiterfassungSDK.DTOs
{
    public class AuftragsDTO
    {
    }
}
