/*
 * Empty model class with no fields or properties.
 */
namespace ZeiterfassungSDK.Models
{
    public class ImportPausen
    {
    }
}
