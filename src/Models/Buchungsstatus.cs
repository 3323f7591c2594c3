/*
 * Result holding the Erfolgreich flag, an integer Farbe, and the Meldung and Name texts.
 */
namespace ZeiterfassungSDK.Models
{
    public class Buchungsstatus
    {
        public bool Erfolgreich { get; set; }
        public int Farbe { get; set; }
        public string Meldung { get; set; }
        public string Name { get; set; }
    }
}
