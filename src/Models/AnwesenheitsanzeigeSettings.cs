/*
 * Empty settings model with no properties declared.
 */
namespace ZeiterfassungSDK.Models
{
    public class AnwesenheitsanzeigeSettings
    {
    }
}
