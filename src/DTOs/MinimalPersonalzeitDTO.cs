/*
 * A flattened Personalzeit: its ID, the optional gewertet start and end, an int GewertetDauer, an
 * optional Exportdatum, a Bemerkung and the Buchungsgrund description as a string.
 */
using System;

namespace ZeiterfassungSDK.DTOs
{
    public class MinimalPersonalzeitDTO
    {
        public int PersonalzeitID { get; set; }
        public DateTime? GewertetStart { get; set; }
        public DateTime? GewertetEnde { get; set; }
        public int GewertetDauer { get; set; }
        public DateTime? Exportdatum { get; set; }
        public string Bemerkung { get; set; }
        public string BuchungsgrundBezeichnung { get; set; }
    }
}
