/*
 * A terminal Seriennummer, an Ausweisnummer and an int Dauer.
 */
namespace ZeiterfassungSDK.DTOs
{
    public class TerminalUnterbrechungDTO
    {
        public string Seriennummer { get; set; }
        public string Ausweisnummer { get; set; }
        public int Dauer { get; set; }
    }
}
