/*
 * One entry per Datum and MitarbeiterID, with an optional FehlzeitenSchluesselID and a Halbtags
 * flag.
 */
using System;

namespace ZeiterfassungSDK.Entitys
{
    public class UrlaubEintrag
    {
        public int UrlaubEintragID { get; set; }
        public DateTime Datum { get; set; }
        public int? FehlzeitenSchluesselID { get; set; }
        public int MitarbeiterID { get; set; }
        public bool Halbtags { get; set; }
    }
}
