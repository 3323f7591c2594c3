/*
 * Holds one employee's total for a month, wage type and day-result type, as a day count and an int
 * Zeit.
 */
using System;
using ZeiterfassungSDK.Core.Classes;

namespace ZeiterfassungSDK.DTOs
{
    public class VerwaltungTagesergebnisKontoDTO
    {

        public int MitarbeiterID { get; set; }
        public DateTime Monat { get; set; }
        public int LohnartID { get; set; }
        public string LohnartBezeichnung { get; set; }
        public int TagesergebnisTypID { get; set; }
        public string TagesergebnisTyp { get; set; }
        public double Tage { get; set; }
        public int Zeit { get; set; }
        /// <summary>
        /// Rebuilt from Zeit on each read; the empty setters discard any value assigned to these
        /// wrappers.
        /// </summary>
        public IndustrieTimespan ZeitIndustrie { get { return new IndustrieTimespan(this.Zeit); } set { } }
        public Zeitspanne ZeitZeitspanne { get { return new Zeitspanne(this.Zeit); } set { } }

    }
}
